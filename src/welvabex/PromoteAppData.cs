/*
 * Wraps one promoted-app id. Each getter allocates a 1024-capacity StringBuilder, lets the
 * matching native function fill it for that id and returns its contents. Nothing is cached, so
 * every call goes to native code again. open asks the native layer to open the app and returns its
 * bool result.
 */
using System.Text;

namespace welvabex {
    /// <summary>
    /// 交叉导流的一条推广数据，内容按 id 从原生层读取
    /// </summary>
    public class PromoteAppData : IPromoteAppData {
        const int BUFFER_SIZE = 1024;

        int _id;

        public PromoteAppData(int id) {
            _id = id;
        }

        public string getTitle() {
            // The capacity is passed along with the builder so the native writer knows how much
            // room it has.
            StringBuilder builder = new StringBuilder(BUFFER_SIZE);
            LyGames_c.Welvabex_Games_getPromoteAppTitle(_id, builder, BUFFER_SIZE);
            return builder.ToString();
        }

        public string getDesc() {
            StringBuilder builder = new StringBuilder(BUFFER_SIZE);
            LyGames_c.Welvabex_Games_getPromoteAppDesc(_id, builder, BUFFER_SIZE);
            return builder.ToString();
        }

        public string getPosition() {
            StringBuilder builder = new StringBuilder(BUFFER_SIZE);
            LyGames_c.Welvabex_Games_getPromoteAppPosition(_id, builder, BUFFER_SIZE);
            return builder.ToString();
        }

        public string getIconUrl() {
            StringBuilder builder = new StringBuilder(BUFFER_SIZE);
            LyGames_c.Welvabex_Games_getPromoteAppIconUrl(_id, builder, BUFFER_SIZE);
            return builder.ToString();
        }

        public bool open() {
            return LyGames_c.Welvabex_Games_openPromoteApp(_id);
        }
    }
}
