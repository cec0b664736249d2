using UnityEngine;
using CnControls;

/// <summary>
/// Base class for the direction states. It classifies the stick vector into four sectors by angle.
/// </summary>
public class JoyStickDirection
{
    public JoyStickDirection()
    {

    }

    //Nếu Input phím Up.
    protected bool JoyStickUp()
    {
        //Tính góc nhân vật so với 1 góc cần tính
        float x = Vector2.Angle(Vector2.up, new Vector2(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical")));
        // Vector2.Angle returns an unsigned 0–180°. Clamp-equal means x lies in [0, 45], i.e.
        // within 45° of straight up.
        float offset = Mathf.Clamp(x, 0f, 45f);
        //Nếu bằng nhau, tức là nhân vật đang tương tác với 1 góc. tìm hiểu bài toán vector là hiếu
        if (x == offset)
        {
            //Trả về true nếu đúng
            return true;
        }
        //Trả về false nếu sai
        return false;
    }

    //Nếu Input phím Down
    protected bool JoyStickDown()
    {
        //Tính góc nhân vật so với 1 góc cần tính
        float x = Vector2.Angle(Vector2.up, new Vector2(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical")));
        // Down accepts 135–180° from up, as Left does from right.
        float offset = Mathf.Clamp(x, 135f, 180f);
        //Nếu bằng nhau, tức là nhân vật đang tương tác với 1 góc. tìm hiểu bài toán vector là hiếu
        if (x == offset)
        {
            //Trả về true nếu đúng
            return true;
        }
        //Trả về false nếu sai
        return false;
    }

    //Nếu Input phím Left
    protected bool JoyStickLeft()
    {
        //Tính góc nhân vật so với 1 góc cần tính
        float x = Vector2.Angle(Vector2.right, new Vector2(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical")));
        // Left is measured from Vector2.right: 135–180° away, e.g. (-1, 0.5) gives about 153°.
        float offset = Mathf.Clamp(x, 135f, 180f);
        //Nếu bằng nhau, tức là nhân vật đang tương tác với 1 góc. tìm hiểu bài toán vector là hiếu
        if (x == offset)
        {
            //Trả về true nếu đúng
            return true;
        }
        //Trả về false nếu sai
        return false;
    }

    //Nếu Input phím Right
    protected bool JoyStickRight()
    {
        //Tính góc nhân vật so với 1 góc cần tính
        float x = Vector2.Angle(Vector2.right, new Vector2(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical")));
        // Right is 0–45° from Vector2.right. At (1, 1) the angle is exactly 45°, so both Right and
        // Up match.
        float offset = Mathf.Clamp(x, 0f, 45f);
        //Nếu bằng nhau, tức là nhân vật đang tương tác với 1 góc. tìm hiểu bài toán vector là hiếu
        if (x == offset)
        {
            //Trả về true nếu đúng
            return true;
        }
        //Trả về false nếu sai
        return false;
    }
}
