/*
 * Moves a sand creature. Start rolls speeds scaled by the current level and places it at x 0 on
 * the minVertBorder line. Each Update bounces it off the limits, rerolls each axis direction on
 * its own timer and translates it in local space. When a Hook-tagged collider touches it, it plays
 * cut and clears FRod.isHook.
 */
using UnityEngine;
using Spine.Unity;

public class SandFishes : MonoBehaviour, IMovement
{
    public enum sceneSandFishesType
    {
        Crab
    };

    public enum sandFishes
    {
        Swimming,
        toInteract
    }

    public sceneSandFishesType sandFishType;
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
    public float speedPerLevelMultiplier;
    public Rigidbody2D rigidBody;

    private bool toChangeVert;
    private bool toChangeHor;

    private Vector2 dirVert;
    private Vector2 dirHor;

    private float speedVert;
    private float speedHor;

    private float vertTimer;
    private float horTimer;
    public SkeletonAnimation animation;

    void Start()
    {        
        setVar(horMinSpeed, horMaxSpeed, vertMinSpeed, vertMaxSpeed);
    }

    void Update()
    {
        move();
    }

    public void move()
    {
        checkBordersHorizontal(minHorBorder, maxHorBorder);
        checkBordersVertical(minVertBorder, maxVertBorder);
        // A timer reroll can point outward for one frame. The border checks at the start of the
        // next move turn it back while it is still outside.
        changeHorizontalDir(toChangeHor);
        changeVerticalDir(toChangeVert);
        translation(dirHor, dirVert, speedHor, speedVert);
    }

    public void setVar(float HorizontalMinRange, float HorizontalMaxRange, float VerticalMinRange, float VerticalMaxRange)
    {
        // Speed grows with level. At level 5 with speedPerLevelMultiplier 10 the factor is 1.5.
        // The multiplier must be nonzero.
        speedHor = Random.Range(HorizontalMinRange, HorizontalMaxRange) * (1 + GameState.currentLevel / speedPerLevelMultiplier);
        speedVert = Random.Range(VerticalMinRange, VerticalMaxRange) * (1 + GameState.currentLevel / speedPerLevelMultiplier);
        setHorizontalRandDir(ref dirHor);
        setVerticalRandDir(ref dirVert);
        // Starting on the minVertBorder line means the next vertical check, which fires at or
        // below that line, sends it upward.
        gameObject.transform.position = new Vector3(0, WorldBorders.borders.y * minVertBorder, 0);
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
    /// The flag is a copy. The reroll happens each time vertTimer passes changeVertTimer, and then
    /// the timer restarts.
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

    public void checkBordersHorizontal(float min, float max)
    {
        // This bounces rather than wraps: reaching either edge points the creature back inward.
        if (gameObject.transform.position.x >= WorldBorders.borders.x * max)
        {
            dirHor = Vector2.left;
        }
        else if (gameObject.transform.position.x <= WorldBorders.borders.x * min)
        {
            dirHor = Vector2.right;
        }
    }

    public void checkBordersVertical(float min, float max)
    {
        if (gameObject.transform.position.y >= WorldBorders.borders.y * max)
        {
            dirVert = Vector2.down;
        }
        else if (gameObject.transform.position.y <= WorldBorders.borders.y * min)
        {
            dirVert = Vector2.up;
        }
    }

    public void setHorizontalRandDir(ref Vector2 direction)
    {
        // Unlike the menu fish, the horizontal direction is random too. It is -1, 0 or 1 with
        // equal chance, and 0 means no horizontal motion.
        int rand = Random.Range(-1, 2);

        if (rand == -1)
        {
            direction = Vector2.left;
        }
        else if (rand == 0)
        {
            direction = Vector2.zero;
        }
        else if (rand == 1)
        {
            direction = Vector2.right;
        }
    }

    public void setVerticalRandDir(ref Vector2 direction)
    {
        int rand = Random.Range(-1, 2);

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
        // With no Space argument, Translate moves in local space, so a rotated creature moves
        // along its own axes.
        transform.Translate(directionVertical * speedVertical * Time.deltaTime);
        transform.Translate(directionHorizontal * speedHorizontal * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.CompareTag("Hook"))
        {            
            // cut plays once on track 0, and walk is queued to loop when it ends, so the creature
            // goes back to walking.
            animation.state.SetAnimation(0, "cut", false);
            C_Audio.f_Play(21);
            animation.state.AddAnimation(0, "walk", true, 0f);
            FRod.isHook = false;
        }
    }
}
