using UnityEngine;
using UnityEngine.Networking;

public class ItemGround : NetworkBehaviour
{
    #region Server Syn Item

    /// <summary>
    /// ServerCallback makes Start a no-op on clients; the active check guards the server side
    /// again.
    /// </summary>
    [ServerCallback]
    //Ham Start
    protected void Start()
    {
        //Nếu không có Server thì trả về
        if (!NetworkServer.active)
        {
            return;
        }

        //Ngược lại Server cập nhật toàn bộ vị trí vâth phẩm tới client
        RpcUpdatePosition(transform.position.x, transform.position.y);
    }

    [ClientRpc]
    //Hàm nhận Rpc, Lưu lại vị trí vật phám
    private void RpcUpdatePosition(float x, float y)
    {
        transform.position = new Vector2(x, y);
    }
    #endregion


    #region Server Active Items

    //Nếu Item bị Destroy trên máy chủ
    [ServerCallback]
    protected void OnDestroy()
    {
        //Kiểm tra xem có Server bật hay không, nếu không thì trả vễ
        if (!NetworkServer.active)
        {
            // Without an active server no RPC is sent, so client copies are not removed by this
            // path.
            return;
        }

        //Ngươc lại đầu tiên gọi destroy của itemObject trên client trước
        RpcDestroyClient();
    }

    [ClientRpc]
    //Destroy Item trên tất cả Client
    private void RpcDestroyClient()
    {
        Destroy(gameObject);
    }
    #endregion
}
