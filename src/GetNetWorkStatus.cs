/*
 * Reports network state as an integer code. The Windows wininet InternetGetConnectedState call
 * decides whether any connection exists and which flag bit it carries. A ping to the given host
 * then chooses between the reachable and unreachable codes. The methods are static, so callers do
 * not need Start to have set instance.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class GetNetWorkStatus : MonoBehaviour
{
    public static GetNetWorkStatus instance;

    const int INTERNET_CONNECTION_MODEM = 1; //当前是否开启了wifi连接
    const int INTERNET_CONNECTION_LAN = 2; //当前是否开启了数据连接

    //以下导入DLL
    [DllImport("winInet.dll")]
    private static extern bool InternetGetConnectedState(ref int dwFlag, int dwReserved);

    // Start is called before the first frame update
    void Start()
    {
        instance = this;
    }

    public static int GetNetConnectedState(string strNetAdderss)
    {
        int i = 0;
        int dwFlag = 0;
        // Code 1 means there is no connection. If a connection exists but neither flag bit is set,
        // i stays 0. The modem bit is tested first, so with both bits set the result is 2 or 4.
        if (!InternetGetConnectedState(ref dwFlag, 0))
        {
            i = 1; //*未连接到Internet
        }
        else
        {
            //判断网络连接方式
            if ((dwFlag & INTERNET_CONNECTION_MODEM) != 0)
            {
                if (PingNetAddress(strNetAdderss))
                {
                    i = 2; //wifi已连接，且对应连接地址可以ping通
                }
                else
                {
                    i = 4; //wifi已连接，但对应连接地址Ping不通
                }
            }
            else if ((dwFlag & INTERNET_CONNECTION_LAN) != 0)
            {
                if (PingNetAddress(strNetAdderss))
                {
                    i = 3; //数据网络已连接，且对应连接地址可以ping通
                }
                else
                {
                    i = 5; //数据网络已连接，但对应连接地址Ping不通
                }
            }
        }
        return i;
    }


    private static bool PingNetAddress(string strNetAdd)
    {
        bool isConnd = false;
        using System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();
        try
        {
            // Send waits up to 3000 ms. Any status other than Success gives false, and so does any
            // exception, such as one for a host that cannot be resolved.
            System.Net.NetworkInformation.PingReply pingReply = ping.Send(strNetAdd, 3000);
            if (pingReply.Status == System.Net.NetworkInformation.IPStatus.TimedOut)
            {
                isConnd = false;
            }

            if (pingReply.Status == System.Net.NetworkInformation.IPStatus.Success)
            {
                isConnd = true;
            }
            else
            {
                isConnd = false;
            }
        }
        catch
        {
            isConnd = false;
        }
        return isConnd;
    }

    public int btnJudge_Click()
    {
        // A reachable baidu.com makes the result 2 or 3, depending on the connection flag.
        return GetNetConnectedState("baidu.com");
    }
}
