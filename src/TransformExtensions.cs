/*
 * Extension methods that change one axis of a Transform's position, local position or local Euler
 * angles and leave the other axes as they are.
 */
using UnityEngine;

/// <summary>
/// Transform 单轴赋值的扩展方法
/// </summary>
public static class TransformExtensions
{
    public static void SetPositionX(this Transform p_transform, float p_x)
    {
        // The Transform's position is a copied Vector3 struct, so the axis is changed on a local
        // copy and then assigned back. Setting position.x on the Transform directly does not
        // compile.
        Vector3 t_pos = p_transform.position;
        t_pos.x = p_x;
        p_transform.position = t_pos;
    }

    public static void SetPositionY(this Transform p_transform, float p_y)
    {
        Vector3 t_pos = p_transform.position;
        t_pos.y = p_y;
        p_transform.position = t_pos;
    }

    public static void SetLocalPositionX(this Transform p_transform, float p_x)
    {
        Vector3 t_pos = p_transform.localPosition;
        t_pos.x = p_x;
        p_transform.localPosition = t_pos;
    }

    public static void SetLocalPositionY(this Transform p_transform, float p_y)
    {
        Vector3 t_pos = p_transform.localPosition;
        t_pos.y = p_y;
        p_transform.localPosition = t_pos;
    }

    public static void SetLocalEulerAnglesZ(this Transform p_transform, float p_z)
    {
        // Unity returns localEulerAngles recomputed from the rotation, so x and y may come back as
        // different but equivalent angles.
        Vector3 t_angles = p_transform.localEulerAngles;
        t_angles.z = p_z;
        p_transform.localEulerAngles = t_angles;
    }
}
