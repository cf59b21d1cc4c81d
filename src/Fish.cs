/*
 * Moves one fish from free swimming to being landed. Start rolls its speeds and direction, and
 * each LateUpdate calls move. While free, the fish is despawned past the horizontal limits,
 * bounced at the vertical ones, given a new vertical direction on a timer, and then translated.
 * Touching the hook while FRod holds no fish marks it caught. It then follows the hook during the
 * bear's pull animations, and on "catch" two coroutines run: one shrinks and flips it onto the
 * throw bone and counts it, the other flies the star to the UI. Both of its deactivation paths
 * decrement GameState.activeFishes.
 */
using Spine.Unity;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Рыба.
/// </summary>
public class Fish : MonoBehaviour, IMovement {

    /// <summary>
    /// Наименования типов рыб.
    /// </summary>
    public enum SceneFishType
    {
        /// <summary>
        /// Members start at 1, and OnTriggerEnter2D stores the cast value in FRod.fishType, so the
        /// 0 that GameState.resetBearAndRod writes there matches no member.
        /// </summary>
        Small1  = 1,
        Small2  = 2, 
        Small3  = 3,
        Small4 = 4,
        Medium1 = 5,
        Medium2 = 6,
        Medium3 = 7,
        Medium4 = 8,
        Big1    = 9,
        Big2    = 10, 
        Big3    = 11,
        Big4    = 12,
        Huge1   = 13,
        Huge2   = 14,
        Huge3   = 15,
        Huge4   = 16, 
        Huge5   = 17,
        Huge6   = 18,
        Huge7   = 19,
        Huge8   = 20
    }

    /// <summary>
    /// Тип рыбы.
    /// </summary>
    public SceneFishType fishType;

    /// <summary>
    /// Интервал времени межу сменой направления рыбы по вертикали.
    /// </summary>
    public float changeVertTimer;

    /// <summary>
    /// Интервал мирмени между сменой направления рыбы по горизонтали.
    /// </summary>
    public float changeHorTimer;

    /// <summary>
    /// Минимальная граница перемещения по вертикали.
    /// </summary>
    public float minVertBorder;

    /// <summary>
    /// Максимальная граница перемещения по вертикали.
    /// </summary>
    public float maxVertBorder;

    /// <summary>
    /// Минимальнаяграница перемещения по горизонтали.
    /// </summary>
    public float minHorBorder;

    /// <summary>
    /// Максимальная граница перемещения по горизонтали.
    /// </summary>
    public float maxHorBorder;

    /// <summary>
    /// Минимальная скорость перемещения по вертикали.
    /// </summary>
    public float vertMinSpeed;

    /// <summary>
    /// Максимальная скорость перемещения по вертикали.
    /// </summary>
    public float vertMaxSpeed;

    /// <summary>
    /// Минимальная скорость перемещения по горизонтали.
    /// </summary>
    public float horMinSpeed;

    /// <summary>
    /// Максимальная скорость перемещения по горизонтали.
    /// </summary>
    public float horMaxSpeed;

    /// <summary>
    /// Поправка на скорость движения рыб в зависимости от уровня.
    /// </summary>
    public int speedPerLevelMultiplier;
    public Rigidbody2D rigidBody;


    private bool isAlive;
    private bool toChangeVert;
    private bool toChangeHor;
    private Vector2 dirVert;
    private Vector2 dirHor;
    public float speedVert;
    public float speedHor;
    private float vertTimer;
    private float horTimer;
    public SkeletonAnimation animation;
    public SpriteRenderer starSprite;
    public GameObject star;


    public enum fishesState
    {
        Swimming, isPulled, toBucket, inBucket
    }

    /// <summary>
    /// Offset from the hook taken at the moment of the catch, so the fish keeps its place relative
    /// to the hook while pulled; changeScaleRotation zeroes both halfway through to snap the fish
    /// onto the throw bone.
    /// </summary>
    private float dX, dY;
    /// <summary>
    /// isCatched switches move from swimming to following the hook; isChangedScaleRotation makes
    /// the landing coroutines start only once.
    /// </summary>
    private bool isCatched, fishFly, isChangedScaleRotation;

    /// <summary>
    /// Стартовый метод.
    /// </summary>
    private void Start()
    {
        setVar(horMinSpeed, horMaxSpeed, vertMinSpeed, vertMaxSpeed);
    }

    /// <summary>
    /// Запуск метода перемещения.
    /// </summary>
    private void LateUpdate()
    {        
        move();
    }

    /// <summary>
    /// Метод установления начальных значений параметров перемещения рыбы.
    /// </summary>
    public void setVar(float HorizontalMinRange, float HorizontalMaxRange, float VerticalMinRange, float VerticalMaxRange)
    {        
        // The level factor uses integer division: with currentLevel 7 and speedPerLevelMultiplier
        // 3, 7 / 3 is 2, so a roll of 1.5 becomes 1.5 * 3 = 4.5. The multiplier must be non-zero,
        // since integer division by zero throws.
        speedHor     = Random.Range(HorizontalMinRange, HorizontalMaxRange) * (1 + GameState.currentLevel / speedPerLevelMultiplier);
        speedVert    = Random.Range(VerticalMinRange, VerticalMaxRange) * (1 + GameState.currentLevel / speedPerLevelMultiplier);
        setHorizontalRandDir(ref dirHor);
        setVerticalRandDir(ref dirVert);
        isAlive = true;
        toChangeVert = false;
    }

    /// <summary>
    /// Метод обработки перемещения рыбы.
    /// </summary>
    public void move()
    {        
        // For a free fish the border checks run first and may deactivate it or force dirVert, then
        // the timer may replace dirVert in the same frame, and only then is the step applied.
        if (!isCatched)
        {
            checkBordersHorizontal(minHorBorder, maxHorBorder);
            checkBordersVertical(minVertBorder, maxVertBorder);
            // The bool is passed by value, so the field toChangeVert is never changed here; the
            // re-roll is driven by vertTimer alone.
            changeVerticalDir(toChangeVert);           
            translation(dirHor, dirVert, speedHor, speedVert);
        }
        else if (isCatched)
        {           
            // While the bear's animation name contains "pull_", the fish is pinned to the hook at
            // the contact offset; the two-argument Vector3 leaves z at 0.
            if (Bear.bearAnimation.AnimationName.Contains("pull_"))
            {
                transform.position = new Vector3(FRod.hookPosition.x + dX, FRod.hookPosition.y + dY);
            }           
            else if (Bear.bearAnimation.AnimationName == "catch" && !isChangedScaleRotation)
            {
                // StartCoroutine runs changeScaleRotation up to its first yield at once, and that
                // sets isChangedScaleRotation, so later frames of "catch" start neither coroutine
                // again.
                C_Audio.f_Play(6);
                StartCoroutine("changeScaleRotation");
                StartCoroutine("throwStar");
            }
        }
    }

    /// <summary>
    /// Метод установления таймера перехода в новое случайное состояние движения по горизонтали.
    /// </summary>
    public void changeHorizontalDir(bool toChangeHorizontal)
    {
        // Same timer pattern as changeVerticalDir: the flag is a by-value copy, so horTimer alone
        // triggers a new horizontal direction.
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
            horTimer = 0;
        }
    }

    /// <summary>
    /// Метод установления таймера перехода в новое случайное состояние движения по вертикали.
    /// </summary>
    public void changeVerticalDir(bool toChangeVertical)
    {
        // Example: with changeVertTimer 2 and frames of 0.5 s, the fourth call brings vertTimer to
        // 2.0, a new direction is rolled and vertTimer returns to 0; any overshoot from a long
        // frame is dropped.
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
            vertTimer = 0;
        }
    }

    /// <summary>
    /// Метод проверки границ перемещения по горизонтали.
    /// </summary>
    public void checkBordersHorizontal(float min, float max)
    {
        // The despawn limit lies 25% past the scaled border. Example: borders.x 10, max 1 and min
        // -1 give limits 12.5 and -12.5; a fish at 12.6 is moved to -10, deactivated and counted
        // out of GameState.activeFishes.
        if (gameObject.transform.position.x >= WorldBorders.borders.x * max * 1.25f)
        {
            gameObject.transform.position = new Vector2(WorldBorders.borders.x * min, 
                                                 gameObject.transform.position.y);
            gameObject.SetActive(false);
            GameState.activeFishes--;
        }
        else if (gameObject.transform.position.x <= WorldBorders.borders.x * min * 1.25f)
        {            
            gameObject.transform.position = new Vector2(WorldBorders.borders.x * max,
                                                 gameObject.transform.position.y);
            gameObject.SetActive(false);
            GameState.activeFishes--;
        }
    }

    /// <summary>
    /// Метод проверки границ перемещения по вертикали.
    /// </summary>
    public void checkBordersVertical(float min, float max)
    {
        // No 25% margin here: the fish turns at the scaled limits and keeps that direction until
        // the timer rolls again.
        if (gameObject.transform.position.y <= WorldBorders.borders.y * min)
        {            
            dirVert = Vector2.up;
        }
        else if (gameObject.transform.position.y >= WorldBorders.borders.y * max)
        {            
            dirVert = Vector2.down;
        }
    }

    /// <summary>
    /// Метод генерации случайного положения по случайной оси (вверх или вниз).
    /// </summary>
    public void setVerticalRandDir(ref Vector2 direction)
    {
        // Integer Random.Range excludes the upper bound, so -1, 0 and 1 are equally likely; 0
        // stops vertical motion until the next roll or border.
        int randPositionValue = Random.Range(-1, 2);
        if (randPositionValue == -1)
        {
            direction = Vector2.down;
        }
        else if (randPositionValue == 0)
        {
            direction = Vector2.zero;
        }
        else if (randPositionValue == 1)
        {
            direction = Vector2.up;
        }
    }

    /// <summary>
    /// Метод выбора направления по горизонтали (влево или вправо) по повороту рыбы.
    /// </summary>
    public void setHorizontalRandDir(ref Vector2 direction)
    {
        // Exact float test on the Euler y angle: only a reading of exactly 180 swims left, every
        // other rotation swims right.
        if (gameObject.transform.rotation.eulerAngles.y == 180)
        {
            direction = Vector2.left;
        }
        else
            direction = Vector2.right;
    }

    /// <summary>
    /// Метод перемещения рыбы.
    /// </summary>
    public void translation(Vector2 directionHorizontal, Vector2 directionVertical, float speedHorizontal, float speedVertical)
    {
        // Both steps are in world space, so a turned fish still moves along the world axes.
        // Example: speedHor 2 over a 0.02 s frame moves 0.04 units.
        transform.Translate(directionVertical * speedVertical * Time.deltaTime, Space.World); 
        transform.Translate(directionHorizontal * speedHorizontal * Time.deltaTime, Space.World);             
    }

    /// <summary>
    /// Проверка на попадание на крючек удочки.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        // hasFish is set below, so of several fish touching the hook only the first one handled is
        // caught.
        if (coll.CompareTag("Hook") && !FRod.hasFish)
        {
            isCatched = true;                                         
            FRod.rodState = FRod.FRodStates.HookUp;
            C_Audio.f_PlayLoop(19);
            FRod.hasFish = true;            
            FRod.fishType = (int)this.fishType;
            dX = gameObject.transform.position.x - FRod.hookPosition.x;
            dY = gameObject.transform.position.y - FRod.hookPosition.y;
            Bear.bearState = Bear.bearStates.SmallFishPull;
            animation.state.SetAnimation(0, "catch", true);
        }        
    }

    /// <summary>
    /// Корутина смены направления рыбы.
    /// </summary>
    private IEnumerator changeScaleRotation()
    {
        isChangedScaleRotation = true;
        bool isResetedParam = false;
        Quaternion startRotation = transform.localRotation;
        Quaternion endRotation = Quaternion.Euler(0, startRotation.eulerAngles.y, 180);
        Vector3 startScale = transform.localScale;
        Vector3 endScale = new Vector3(startScale.x * 0.5f, startScale.y * 0.5f, startScale.z * 1f);
        float currentTime = 0f;
        // Over 0.63 s the scale halves in x and y and the z rotation turns to 180 while y keeps
        // the facing; the loop stops on a frame with currentTime at or below maxTime, so the final
        // fraction can stay just under 1.
        float maxTime = 0.63f;

        float zPos = transform.position.z;

        while (currentTime <= maxTime)
        {            
            // At the halfway point, 0.315 s, the offsets drop to 0 so the fish jumps onto
            // FRod.throwBonePosition, moves to z 10 and changes sorting layer.
            if (!isResetedParam && currentTime >= maxTime / 2)
            {
                isResetedParam = true;
                dX = 0; dY = 0;
                zPos = 10;
                gameObject.GetComponent<MeshRenderer>().sortingLayerName = "Default";
                gameObject.GetComponent<MeshRenderer>().sortingOrder = 2;
            }

            transform.localScale = Vector3.Lerp(startScale, endScale, currentTime / maxTime);
            transform.localRotation = Quaternion.Lerp(startRotation, endRotation, currentTime / maxTime);
            transform.position = new Vector3(FRod.throwBonePosition.x + dX, FRod.throwBonePosition.y + dY, zPos);            

            currentTime += Time.deltaTime;
            yield return null;
        }

        C_Audio.f_Play(3);
        // Counted at about 0.63 s, but GameProgressBar redraws only after throwStar clears
        // isCounterUpdated at about 1 s. turnOff then waits another second, so throwStar ends
        // before the object goes inactive and its coroutines stop.
        GameState.fishesCurrent++;
        gameObject.GetComponent<MeshRenderer>().sortingLayerName  = "Timed";
        gameObject.GetComponent<MeshRenderer>().sortingOrder      = 0;        
        StartCoroutine("turnOff");
    }

    /// <summary>
    /// Корутина бросания звезды.
    /// </summary>
    private IEnumerator throwStar()
    {
        star.SetActive(true);
        Vector3 starFromPosition = transform.position;
        Vector3 starToPosition = FRod.uiStarPosition;
        Vector3 startScale = star.transform.localScale;
        Vector3 endScale = new Vector3 (startScale.x * 0.75f, startScale.y * 0.75f, startScale.z * 1f);
        Quaternion startRotation = transform.rotation;
        // The z target is -180 when the fish faces y 180 and 180 otherwise; the fish's world
        // rotation is the start, assigned to the star's local rotation.
        Quaternion endRotation = Quaternion.Euler(startRotation.eulerAngles.x, 
                                                  startRotation.eulerAngles.y,
                                                  setStarRotation(transform.rotation.eulerAngles.y));
        float currentTime = 0f;
        float maxTime = 1f;

        while (currentTime <= maxTime)
        {            
            star.transform.localScale = Vector3.Lerp(startScale, endScale, currentTime / maxTime);
            star.transform.position = Vector3.Lerp(starFromPosition, starToPosition, currentTime / maxTime);
            star.transform.localRotation = Quaternion.Lerp(startRotation, endRotation, currentTime / maxTime);

            currentTime += Time.deltaTime;
            yield return null;
        }
        // Clearing the flag makes GameProgressBar redraw on its next Update in the Game state, as
        // the star arrives.
        GameState.isCounterUpdated = false;
        star.SetActive(false);
    }

    /// <summary>
    /// Метод направления звезды.
    /// </summary>
    private float setStarRotation(float yRotation)
    {
        if (yRotation == 180)
        {
            return -180;
        }
        else
        {
            return 180;
        }
    }

    /// <summary>
    /// Корутина отключения.
    /// </summary>
    private IEnumerator turnOff()
    {
        float currentTime = 0f;
        float maxTime = 1f;

        while (currentTime <= maxTime)
        {
            currentTime += Time.deltaTime;
            yield return null;
        }
        gameObject.GetComponent<Collider2D>().enabled = false;
        gameObject.SetActive(false);
        GameState.activeFishes--;
    }    
}
