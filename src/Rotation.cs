using UnityEngine;

/// <summary>
/// Gắn cho cả 4 hướng di chuyển
/// </summary>
public static class Rotation
{

    //Khi sử dụng bộ này sẽ gán cho hướng đi Euler(0f, 0f, 0f);
    public static void Up(ref this Quaternion value)
    {
        // Up is z 0°. The direction states use the same convention: Down 180°, Left 90°, Right
        // -90°.
        value = Quaternion.Euler(0f, 0f, 0f);
    }

    //Khi sử dụng bộ này sẽ gán cho hướng đi Euler(0f, 0f, 180f);
    public static void Down(ref this Quaternion value)
    {
        value = Quaternion.Euler(0f, 0f, 180f);
    }

    //Khi sử dụng bộ này sẽ gán cho hướng đi Euler(0f, 0f, 90f);
    public static void Left(ref this Quaternion value)
    {
        value = Quaternion.Euler(0f, 0f, 90f);
    }


    //Khi sử dụng bộ này sẽ gán cho hướng đi Euler(0f, 0f, -90f);

    public static void Right(ref this Quaternion value)
    {
        value = Quaternion.Euler(0f, 0f, -90f);
    }

}
