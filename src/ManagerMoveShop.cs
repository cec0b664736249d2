/*
 * Runs a horizontal shop carousel. Start measures the spacing between items 1 and 2 and sets the
 * wrap range to two spacings plus 5. Each frame, Update moves any item farther than that range
 * from Center by four spacings to the other side, so items that leave one edge reappear at the
 * other. Next and Previous tween ListItemShop by 290 local units. SlidedState calls
 * CalculatorItemToCenter and then ItemNearCenter to find the item closest to Center.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ManagerMoveShop : MonoBehaviour
{

    public GameObject ListItemShop;

    public GameObject[] ItemsArray;

    public Transform Center;

    public float[] DistanceItemToCenter;
    public float[] distance;

    public float DistanceBetweenItem;

    public ClickedState clickedState;
    public SlidedState slidedState;

    public IStateShop currentState;
    public StopedState stopedShopState;

    public bool isMoveShopRight;

    public bool isDrag;

    public float indexMin;

    public float rangeMove;
    public int minItemMun;

    public ScrollRect scrollRect;

    /// <summary>
    /// Needs at least three items. For example, items at x 100 and 40 give a spacing of 60 and a
    /// rangeMove of 125.
    /// </summary>
    void Start()
    {
        //tính khoảng cách giữa các item
        DistanceBetweenItem = (ItemsArray[1].transform.position.x - ItemsArray[2].transform.position.x);
        DistanceBetweenItem = Mathf.Abs(DistanceBetweenItem);

        rangeMove = DistanceBetweenItem * 2 + 5;

        DistanceItemToCenter = new float[ItemsArray.Length];
        distance = new float[ItemsArray.Length];
        
    }

    
    //chuyển động của từng item
    void Update()
    {
        for (int i = 0; i < ItemsArray.Length; i++)
        {
            // This is world-space x, and a positive value means the item lies left of Center.
            DistanceItemToCenter[i] = (Center.transform.position.x - ItemsArray[i].transform.position.x);

            distance[i] = Mathf.Abs(DistanceItemToCenter[i]);
            // + 
            if (DistanceItemToCenter[i] > rangeMove)
            {
                // With a spacing of 60, an item 130 left of Center moves 240 to the right and ends
                // 110 right of it, inside the range.
                float curPosition = ItemsArray[i].transform.position.x + (DistanceBetweenItem) * 4;
                //vị trí Y của phần tử đầu tiên
                float FirstY = ItemsArray[i].transform.position.y;
                //gán vị trí cho phần tử đó
                ItemsArray[i].transform.position = new Vector3(curPosition, FirstY, ItemsArray[i].transform.position.z);
            }
            // - 
            else if (DistanceItemToCenter[i] < -rangeMove)
            {
                float curPosition = ItemsArray[i].transform.position.x - (DistanceBetweenItem) * 4;
                //vị trí Y của phần tử đầu tiên
                float FirstY = ItemsArray[i].transform.position.y;
                //gán vị trí cho phần tử đó
                ItemsArray[i].transform.position = new Vector3(curPosition, FirstY, ItemsArray[i].transform.position.z);
            }
        }
    }

    public void StartDrag()
    {
        isDrag = true;
    }

    public void EndDrag()
    {
        isDrag = false;
    }

    public void ClickNext()
    {
        // The target is read from the current position, so a press during a running tween starts
        // from the mid-tween position.
        ListItemShop.transform.DOLocalMoveX((ListItemShop.transform.localPosition.x - 290f), 0.5f);
    }

    public void ClickPrevious()
    {
        ListItemShop.transform.DOLocalMoveX((ListItemShop.transform.localPosition.x + 290f), 0.5f);
    }

    /// <summary>
    /// Expects the signed item-minus-Center value that CalculatorItemToCenter writes, where
    /// positive means right of Center. An item past rangeMove on the right moves left by
    /// ItemsArray.Length spacings, so 5 items at a spacing of 60 move 300.
    /// </summary>
    public void SetPositionItem(int i)
    {
        if(DistanceItemToCenter[i] > rangeMove)
        {
            float X = ItemsArray[i].transform.localPosition.x ;
            float Y = ItemsArray[i].transform.localPosition.y;
            Vector2 newPosition = new Vector2(X + DistanceBetweenItem * ItemsArray.Length * (-1), Y);
            ItemsArray[i].transform.localPosition = newPosition;
        }
        else if (DistanceItemToCenter[i] < -rangeMove)
        {
            float X = ItemsArray[i].transform.localPosition.x;
            float Y = ItemsArray[i].transform.localPosition.y;
            Vector2 newPosition = new Vector2(X + DistanceBetweenItem * ItemsArray.Length, Y);
            ItemsArray[i].transform.localPosition = newPosition;
        }
    }

    public void ItemNearCenter()
    {
         // Meant to run after CalculatorItemToCenter has made the values absolute. On a tie, the
         // last matching index is kept, and it is stored as a float.
         float min = Mathf.Min(DistanceItemToCenter);
         for (int i = 0; i < ItemsArray.Length; i++)
         {
             if (min == DistanceItemToCenter[i])
             {
                 indexMin = i;
             }
         }
    }

    public void CalculatorItemToCenter()
    {
        for (int i = 0; i < ItemsArray.Length; i++)
        {
            // Signed local-space distances place the item (positive right of the center); they are
            // then made absolute for ItemNearCenter.
            DistanceItemToCenter[i] = ItemsArray[i].transform.localPosition.x - Center.transform.localPosition.x;

            SetPositionItem(i);

            DistanceItemToCenter[i] = Mathf.Abs(DistanceItemToCenter[i]);
        }
    }
    /// <summary>
    /// Tweens the list to an absolute local x over one second.
    /// </summary>
    public void MoveItemToCenter(float position)
    {
        ListItemShop.transform.DOLocalMoveX(position, 1f);
    }
}
