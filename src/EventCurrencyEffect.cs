/*
 * A physics-driven event drop. Once launched by DropEgg, it moves under its Rigidbody2D and shows
 * a random skin. It is destroyed either when clicked, after filling a random bingo number, or
 * eight seconds after it was created.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody2D))]
[RequireComponent(typeof(CircleCollider2D))]
[RequireComponent(typeof(PointToPointAnimator))]
public class EventCurrencyEffect : MonoBehaviour {

    [SerializeField]
    private Rigidbody2D rigidbody;
    [SerializeField]
    private CircleCollider2D collider;
    [SerializeField]
    private PointToPointAnimator animator;
    [SerializeField]
    private SpriteRenderer spriteRenderer;
    [SerializeField]
    private UnityEngine.UI.Button button;
    [SerializeField]
    private Sprite[] skins;

    private bool isCollected;
    private float timeModifier = 1f;
    private RaycastHit2D hit2D;
    private int skinNum;

    void Awake()
    {
        StartCoroutine(Disappear());
    }


    public void DropEgg(Vector3 position, Vector2 force, float timeModifier = 1)
    {
        SetSkin();

        this.transform.position = position;
        this.timeModifier = timeModifier;

    	this.isCollected = false;
        // Velocity is cleared before the force is applied, so the launch does not add to any
        // earlier motion.
        this.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        this.GetComponent<Rigidbody2D>().AddForce(force);
    }

    private void SetSkin()
    {
        skinNum = UnityEngine.Random.Range(0, skins.Length);
        spriteRenderer.sprite = skins[skinNum];
    }
    public void Collect(bool isClick)
    {
        // A call with isClick false does nothing.
        if (isClick)
        {
            // Integer Random.Range excludes the upper bound, so the number is 1 to 50, the board's range.
            int number = Random.Range(BingoController.BingoNumberRangeMin, BingoController.BingoNumberRangeMax + 1);
            // FillNumber's result picks the Hit or Normal board status for the collect
            // animation, and the skin index is passed along with it.
            bool isDotabber = BingoController.Instance.FillNumber(number);
            UIEasterEggCollectAnimation.Instance.PlayAnimation(number, isDotabber ? BingoNumber.NumberBoardStatus.Hit : BingoNumber.NumberBoardStatus.Normal, isDotabber, skinNum);
            Destroy(this.gameObject);
        }
    }

    private IEnumerator Disappear()
    {
        yield return new WaitForSeconds(8f);
        Destroy(this.gameObject);
    }


}
