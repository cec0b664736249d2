using UnityEngine;

public class ItemGroundCanDestroy : ItemGround
{
    /// <summary>
    /// Prefab spawned at the impact point; it must carry an Explosion component or the Damage
    /// assignment throws.
    /// </summary>
    [SerializeField]
    protected GameObject explosion;

    //Tạo ra vụ nổ va chạm với tường
    protected virtual void SpawnExplosion(Bullet _bullet, int _dameage)
    {
        //Nếu đạn bắn trúng sẽ nổ 1 vụ cháy, tham số truyền vào là tọa độ gây nổ và hướng sync với hướng gây nổ
        //Đạn bắn trúng 1 điều hướng nào đó nhưng tường lại có hướng đối nghịch với đạn, lúc này ta phải tạo 1 vụ nổ có hướng ngược
        //với đạn. ta phải so sánh khi mà Cam bắn lên hướng lên Thành sẽ look lên trên, nếu đại sẽ là hướng lên. Lúc này vụ nổ sẽ là hướng lên
        //Nhưng thành lại look hướng xuống trên cùng hướng thẳng với việc đạn bắn trúng đây là tình hướng người chơi nằm ở phía thành, vụ nổ sẽ là hướng xuống
        //Xét dame trả về trong server
        if (_dameage < 2)
        {
            //Kiểm tra đạn có hướng lên xuông không
            if (_bullet.transform.rotation.eulerAngles.z == Mathf.Clamp(_bullet.transform.rotation.eulerAngles.z, -2f, 2f) || _bullet.transform.rotation.eulerAngles.z >= 358f || _bullet.transform.rotation.eulerAngles.z == Mathf.Clamp(_bullet.transform.rotation.eulerAngles.z, 178f, 181f))
            {
                //Tạo vụ nổ tại vị trí đạn trúng trên trục hoành nhưng lấy điểm của object gán lên trên đó.
                //Gán luôn sát thương cho Explosion
                GameObject obj = Instantiate(explosion, new Vector2(_bullet.transform.position.x, this.transform.position.y), _bullet.transform.rotation) as GameObject;
                obj.GetComponent<Explosion>().Damage = _dameage;
            }
            //Ngược lại là tọa độ hướng trái phải.
            else
            {
                //Tạo ra bụi trên trục tung với tận dụng tọa độ Object bắn trúng
                //Gán luôn sát thương cho Explosion
                GameObject obj = Instantiate(explosion, new Vector2(this.transform.position.x, _bullet.transform.position.y), _bullet.transform.rotation) as GameObject;
                obj.GetComponent<Explosion>().Damage = _dameage;
            }
        }
        //Nếu dame từ 2 trở lên thì...
        else
        {
            // Same vertical test as above; the offset is applied along the bullet's travel axis.
            if (_bullet.transform.rotation.eulerAngles.z == Mathf.Clamp(_bullet.transform.rotation.eulerAngles.z, -2f, 2f) || _bullet.transform.rotation.eulerAngles.z >= 358f || _bullet.transform.rotation.eulerAngles.z == Mathf.Clamp(_bullet.transform.rotation.eulerAngles.z, 178f, 181f))
            {
                //Kiểm tra xem có nếu hướng đan hướng lên hay không, hướng lên sign = 1, ngược lại -1
                int sign = _bullet.transform.rotation.eulerAngles.z == 0f || _bullet.transform.rotation.eulerAngles.z >= 358f ? 1 : -1;
                //Nếu Dame hơn 2 và vụ nổ gây theo chiều đứng thẩng người chơi đứng trên hay phía dưới thành.
                //Tạo vụ nổ tại vị trí đạn trúng trên trục hoành nhưng lấy điểm của object gán lên trên đó.
                //Cộng thêm 0.2 điểm tọa độ của vieient kaienj, nếu hướng lên thì lấy tung cộng thêm 0.2, nếu hướng xuống thì lấy tung trừ đi 0.2
                //Gán luôn sát thương cho Explosion
                GameObject obj = Instantiate(explosion, new Vector2(_bullet.transform.position.x, this.transform.position.y + 0.2f * sign), _bullet.transform.rotation) as GameObject;
                obj.GetComponent<Explosion>().Damage = _dameage;
            }
            //Ngược lại là tọa độ hướng trái phải.
            else
            {
                //Kiểm tra xem có nếu hướng đan hướng trái (90 độ) hay không, nếu có sign = 1, ngược lại -1
                int sign = _bullet.transform.rotation.eulerAngles.z == 90f ? 1 : -1;
                //Tạo ra bụi trên trục tung với tận dụng tọa độ Object bắn trúng
                //Lệch 0.2 điểm trên trục hoành theo sign.
                //Gán luôn sát thương cho Explosion
                GameObject obj = Instantiate(explosion, new Vector2(this.transform.position.x - 0.2f * sign, _bullet.transform.position.y), _bullet.transform.rotation) as GameObject;
                obj.GetComponent<Explosion>().Damage = _dameage;
            }
        }
    }
}
