/*
 * Moves a decorative menu fish. Each LateUpdate, move wraps it horizontally past the side limits,
 * bounces it between vertical limits, rerolls its vertical direction on a timer and then
 * translates it. The horizontal direction comes from the fish's facing, which the spawner sets
 * with a 180-degree Y rotation. Speeds are rolled once in Start.
 */
using UnityEngine;
using Spine.Unity;

public class MainMenuFish : MonoBehaviour, IMovement
{
    public enum fishesState
    {
        Swimming,
        isPulled,
        toBucket,
        inBucket
    }

    public enum SceneFishType
    {
        Small1 = 1,
        Small2,
        Small3,
        Small4,
        Medium1,
        Medium2,
        Medium3,
        Medium4,
        Big1,
        Big2,
        Big3,
        Big4,
        Huge1,
        Huge2,
        Huge3,
        Huge4,
        Huge5,
        Huge6,
        Huge7,
        Huge8,
    };

    public SceneFishType fishType;
    public float changeVertTimer;
    public float changeHorTimer;
    public float minVertBorder;
    public float maxVertBorder;
    public float minHorBorder;
    public float maxHorBorder;
    public float vertMinSpeed;
    public float vertMaxSpeed;
    public float horMinSpeed;
    public float horMaxSpeed;
    public Rigidbody2D rigidBody;

    private bool toChangeVert;
    private bool toChangeHor;

    private Vector2 dirVert;
    private Vector2 dirHor;

    public float speedVert;
    public float speedHor;

    private float vertTimer;
    private float horTimer;
    public SkeletonAnimation animation;
    private float dX;
    private float dY;
    bool isCatched;
    bool fishFly;
    bool isChangedScaleRotation;

    void Start()
    {
        // Arguments go horizontal range first, matching setVar's parameter order.
        setVar(horMinSpeed, horMaxSpeed, vertMinSpeed, vertMaxSpeed);
    }

    void LateUpdate()
    {      
        move();
    }

    public void setVar(float HorizontalMinRange, float HorizontalMaxRange, float VerticalMinRange, float VerticalMaxRange)
    {
        speedHor = Random.Range(HorizontalMinRange, HorizontalMaxRange);
        speedVert = Random.Range(VerticalMinRange, VerticalMaxRange);
        setHorizontalRandDir(ref dirHor);
        setVerticalRandDir(ref dirVert);
        toChangeVert = false;
    }

    public void move()
    {
        checkBordersHorizontal(minHorBorder, maxHorBorder);
        checkBordersVertical(minVertBorder, maxVertBorder);
        // The border check runs before the timer, so a reroll can point the fish outward for one
        // frame. The next frame's check turns it back while it is still outside the limit.
        changeVerticalDir(toChangeVert);
        translation(dirHor, dirVert, speedHor, speedVert);
    }

    public void changeHorizontalDir(bool toChangeHorizontal)
    {
        if (!toChangeHorizontal)
        {
            horTimer += Time.deltaTime;
            if (horTimer >= changeHorTimer)
            {
                toChangeHorizontal = true;
            }
        }
        if (toChangeHorizontal)
        {
            setHorizontalRandDir(ref dirHor);
            toChangeHorizontal = false;
            horTimer = 0f;
        }
    }

    /// <summary>
    /// The parameter is a copy, so the flag only exists within this call. vertTimer sums deltaTime
    /// until it reaches changeVertTimer, then a new direction is rolled and the timer restarts. For
    /// example, changeVertTimer 2 at 60 fps rerolls about every 120 frames.
    /// </summary>
    public void changeVerticalDir(bool toChangeVertical)
    {
        if (!toChangeVertical)
        {
            vertTimer += Time.deltaTime;
            if (vertTimer >= changeVertTimer)
            {
                toChangeVertical = true;
            }
        }
        if (toChangeVertical)
        {                 
            setVerticalRandDir(ref dirVert);  
            toChangeVertical = false;
            vertTimer = 0f;
        }
    }

    /// <summary>
    /// This wraps rather than bounces. With borders.x 10, min -1 and max 1, a fish past x 12.5
    /// jumps to -10 and one past -12.5 jumps to 10. Each target lies inside the opposite trigger,
    /// so the fish does not jump straight back.
    /// </summary>
    public void checkBordersHorizontal(float min, float max)
    {
        if (gameObject.transform.position.x >= WorldBorders.borders.x * max * 1.25f)
        {
            gameObject.transform.position = new Vector2(WorldBorders.borders.x * min, gameObject.transform.position.y);
        }
        else if (gameObject.transform.position.x <= WorldBorders.borders.x * min * 1.25f)
        {
            gameObject.transform.position = new Vector2(WorldBorders.borders.x * max, gameObject.transform.position.y);
        }
    }

    public void checkBordersVertical(float min, float max)
    {
        if (gameObject.transform.position.y <= WorldBorders.borders.y * min)
        {
            dirVert = Vector2.up;
        }
        else if (gameObject.transform.position.y >= WorldBorders.borders.y * max)
        {
            dirVert = Vector2.down;
        }
    }

    public void setHorizontalRandDir(ref Vector2 direction)
    {
        // This is not random. A fish at exactly 180 degrees of Y rotation moves left, and any
        // other facing moves right.
        if (gameObject.transform.rotation.eulerAngles.y == 180f)
        {
            direction = Vector2.left;
        }
        else
        {
            direction = Vector2.right;
        }
    }

    public void setVerticalRandDir(ref Vector2 direction)
    {
        // Integer Random.Range excludes its maximum, so this picks -1, 0 or 1 with equal chance. A
        // 0 stops vertical drift.
        int rand =  Random.Range(-1, 2);       

        if (rand == -1)
        {
            direction = Vector2.down;
        }
        else if (rand == 0)
        {
            direction = Vector2.zero;
        }
        else if (rand == 1)
        {
            direction = Vector2.up;
        }
    }

    public void translation(Vector2 directionHorizontal, Vector2 directionVertical, float speedHorizontal, float speedVertical)
    {
        // Space.World keeps the Y flip from reversing the motion a second time, since dirHor
        // already reflects the facing.
        transform.Translate(directionVertical * speedVertical * Time.deltaTime, Space.World);
        transform.Translate(directionHorizontal * speedHorizontal * Time.deltaTime, Space.World);  
    } 
}
