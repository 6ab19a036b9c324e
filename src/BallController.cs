/*
 * Runs the player's ball through aiming, the shot and the landing. OnEnable decides whether an
 * animated model is used, then PlayGame writes score-relative thresholds to PlayerPrefs, caches
 * the trail particle modules and builds the trajectory dots. While isShot is false, each
 * FixedUpdate calls Aim, which previews the path as the mouse is held and on release makes the
 * ball dynamic and pushes it with the clamped drag force. While isShot is true, a countdown calls
 * Continue if nothing ends the flight first. A Floor trigger stops the ball and opens the wait or
 * restart UI, and Continue, Reset and Restart put the ball back at the basket found by tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallController : MonoBehaviour
{
    int idSoundPerfect = 0;
    /// <summary>
        /// Animation Balls
        /// </summary>
    public GameObject[] BallsAnim;

    public GameObject AnimationBall;

    /// <summary>
    /// Set when Resources holds "Prefabs/&lt;BallId&gt;"; it also turns off the manual spin during
    /// flight.
    /// </summary>
    bool isAnimated = false;

    /// <summary>
    /// Scales the screen-space drag vector into a force before GetForce clamps it.
    /// </summary>
    public float power;

    public float sensitivity;

    /// <summary>
    /// Number of dots built in PlayGame; CalculatePath indexes dotsObjects up to this count.
    /// </summary>
    public int dotsValut;

    public GameObject dotPrefab;

    public GameObject TrailFX;

    public GameObject star; 

    public GameObject circle;

    public GameObject wallR;

    public GameObject wallL;

    public GameObject WallVibLeft;

    public GameObject WallVibRight;

    public GameObject basket0;

    public GameObject basketTest;

    public Transform dotsTransform;

    /// <summary>
    /// Picks the spin direction in FixedUpdate and the wall side in DisplayWall and DisplayWall2.
    /// </summary>
    bool basketInRight;

    public GameObject TextScorePerfectBounces;

    public GameManager gameManager;

    /// <summary>
    /// Time
    /// </summary>
    float timeBug;

    /// <summary>
    /// Physics-step ticks left before a flight is forcibly ended; timeBug holds the Time.time of
    /// the next tick.
    /// </summary>
    float timeToWaitBug;

    int basketCounter = 0;

    /// <summary>
    /// Added to the current score to get the stored wall threshold: a score of 12 gives 17.
    /// </summary>
    int scoreValuetoShowWall = 5;

    int nbShotToShowTrap = 10;

    public GameObject[] wall;

    public GameObject basket;

    public GameObject WallVib;

    GameObject _wall;

    public bool _continue;

    public bool aiming;


    /// <summary>
    /// True from release until the Floor trigger, the fallback timeout, Continue, Reset or Restart;
    /// while false, FixedUpdate aims instead of flying.
    /// </summary>
    public bool isShot;

    /// <summary>
    /// Module structs cached in PlayGame; setting their properties changes TrailFX's particle
    /// system directly.
    /// </summary>
    ParticleSystem.EmissionModule em;

    ParticleSystem.MinMaxGradient startColorPs;

    ParticleSystem.MainModule main;

    ParticleSystem ps;

    /// <summary>
    /// Trail particle size used while aiming; reset to 0.5 and grown by 0.1 on each
    /// EnableParticleSystem call.
    /// </summary>
    float startSizeX;

    float startSizeY;

    ParticleSystem.ShapeModule sh;

    Vector3 screenToWorldVector;

    float intensity;

    /// <summary>
    /// RGBA parts of the trail colour; the G copy used for the effect drops by 0.1 per
    /// EnableParticleSystem call, then R drops once G reaches 0.
    /// </summary>
    float hSliderValueR = 0.8490566f;

    float hSliderValueG = 0.6045833f;

    float hSliderValueGPerfect = 0.6045833f;

    float hSliderValueB = 0.1802243f;

    float hSliderValueA = 1.0f;

    List<GameObject> dotsObjects = new List<GameObject>();

    /// <summary>
    /// PlayGame stores the ball's world position here, but Aim overwrites it with the screen
    /// position where the press began, and GetForce measures the drag from that point.
    /// </summary>
    Vector3 startPos;

    /// <summary>
    /// Set by EnableParticleSystem and cleared by DisableParticleSystem; when set, releasing the
    /// ball also plays the explosion sound.
    /// </summary>
    bool missile;

    /// <summary>
    /// Set when the ball touches a Rim collider; colWall does the same for Wall colliders.
    /// </summary>
    bool rim;

    bool colWall;

    private void OnEnable()
    {
        //Start
        timeToWaitBug = 4;
        //Start
        idSoundPerfect = 0;

        // Resources.Load gives null when no prefab exists for this BallId, so only ids with a
        // prefab switch to the animated model.
        if (Resources.Load<GameObject>("Prefabs/" + PlayerPrefs.GetInt("BallId")))
        {
            isAnimated = true;
            // Stops the physics body from turning, so the animated model stays upright.
            GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        }

        //Create Anim balls 
        CreateAnimBall();

        //Game start
        PlayGame();
    }

    void CreateAnimBall()
    {
        if (isAnimated)
        {
            GameObject myPrefab = Resources.Load<GameObject>("Prefabs/" + PlayerPrefs.GetInt("BallId"));
            AnimationBall = Instantiate(myPrefab);
            // Needs the ball to have at least two children; the model goes under the second one.
            AnimationBall.transform.parent = transform.GetChild(1);
            AnimationBall.transform.localScale = Vector3.one;
            // Resetting local scale and position puts the model at the child's origin and scale.
            AnimationBall.transform.localPosition = Vector3.zero;
        }
    }

    public void PlayGame()
    {
        // The thresholds below are offsets from the current score: at score 12 the trap shows at
        // 22, and the basket moves between 19 and 22.
        PlayerPrefs.SetInt("nbShotToShowTrap", nbShotToShowTrap);
        //nb score to show wall
        PlayerPrefs.SetInt("scoreValuetoShowWall", PlayerPrefs.GetInt("scoreValue") + scoreValuetoShowWall);
       
        //nb trap 
        PlayerPrefs.SetInt("scoreValuetoShowTrap", PlayerPrefs.GetInt("scoreValue") + nbShotToShowTrap);
        PlayerPrefs.SetInt("MinScoreToMoveBasket", PlayerPrefs.GetInt("scoreValue") + 7);
        PlayerPrefs.SetInt("MaxScoreToMoveBasket", PlayerPrefs.GetInt("scoreValue") + 10);

        // The field is replaced by its own clone, so each PlayGame call clones the previous
        // instance.
        circle = Instantiate(circle);
        circle.SetActive(false);

        intensity = gameManager.DirectionalLight.GetComponent<Light>().intensity;
        startSizeX = 0.5f;
        startSizeY = 0.5f;
        ps = TrailFX.GetComponent<ParticleSystem>();
        em = ps.emission;
        startColorPs = ps.main.startColor;
        main = ps.main;
        sh = ps.shape;

        // Kinematic with the collider off, the ball stays put until Aim releases it.
        transform.GetComponent<Rigidbody2D>().isKinematic = true;
        transform.GetComponent<Collider2D>().enabled = false;
        startPos = transform.position;

        float size = 1;
        for (int i = 0; i < dotsValut; i++)
        {
            GameObject dot = Instantiate(dotPrefab);

            dot.transform.parent = dotsTransform;
            // Dots 0 to 10 keep the prefab scale; from dot 11 the scale starts at 1 and shrinks
            // 0.05 per dot, so dot 12 is 0.95 and dot 31 is 0.
            if (i > 10)
            {
                dot.transform.localScale = new Vector2(size, size);

                size -= 0.05f;
            }
            dotsObjects.Add(dot);
        }

        // The dots stay hidden until CalculatePath activates them.
        dotsTransform.gameObject.SetActive(false);
        GameManager.isStart = true;
    }

    private void Update()
    {
        // Time.timeScale 0 freezes physics and the WaitForSeconds delays; A sets it back to normal
        // speed.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Time.timeScale = 0;
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            Time.timeScale = 1;
        }
    }

    void FixedUpdate()
    {
        if (!isShot)
        {
            #region Update touch
            Aim(); 
            #endregion
        }
        else
        {
            //Temps de Secours
            if(Time.time > timeBug)
            {
                timeBug = Time.time + 1f; //Increment time
                timeToWaitBug -= 1f; //Decrement timeToWaitBug
                if (timeToWaitBug <= 0)
                {
                    timeToWaitBug = 4f;
                    timeBug = 0;
                    isShot = false;
                    Continue();
                }
            }

            gameManager.Tutorial.SetActive(false);

            if (!isAnimated)
            {
                //Rotation
                if (basketInRight)
                {
                    // Rotate takes Euler degrees, and the quaternion parts passed here lie between
                    // -1 and 1, so each physics step turns the ball by about 2 degrees on z, with
                    // the sign set by basketInRight.
                    transform.Rotate(transform.rotation.x, transform.rotation.y, transform.rotation.z + 2f);
                }
                else
                {
                    transform.Rotate(transform.rotation.x, transform.rotation.y, transform.rotation.z - 2f);
                }
            }  
        }
    }

    void touchControl()
    {
        float dif = 0f;
        float dif2 = 0f;
        float delayValue = 0f;
        screenToWorldVector = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 20f));
        // With a delay of 0, SmoothDamp in effect returns the target, so the ball jumps to the
        // mouse's world point.
        float pX = Mathf.SmoothDamp(transform.position.x, screenToWorldVector.x, ref dif, delayValue);
        float pY = Mathf.SmoothDamp(transform.position.y, screenToWorldVector.y, ref dif2, delayValue);
        transform.position = new Vector3(pX, pY, 0f);
    }

    void Aim()
    {
        if (Input.GetMouseButton(0))
        {
            // The first held frame records the press point; later frames only recompute the path
            // from it.
            if (!aiming)
            {
                aiming = true;
                startPos = Input.mousePosition;
                CalculatePath();
                ShowPath();
            }
            else
            {
                CalculatePath();
            }
            main.startSizeX = startSizeX;
            main.startSizeY = startSizeY;
        }
        else if (aiming)
        {
            //Animation balls stop Animation 
            if(isAnimated)
            AnimationBall.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Afraid");

            if (missile && !isShot)
            {
                AudioController.Instance.PlayAudio(AudioController.Instance.Explosion);
            }
            AudioController.Instance.PlayAudio(AudioController.Instance.shotSound);
            // The body must be dynamic before AddForce, because a kinematic body ignores forces.
            transform.GetComponent<Rigidbody2D>().isKinematic = false;
            transform.GetComponent<Collider2D>().enabled = true;
            transform.GetComponent<Rigidbody2D>().AddForce(GetForce(Input.mousePosition));
            isShot = true;
            aiming = false;
            HidePath();
            em.enabled = true;
            sh.shapeType = ParticleSystemShapeType.Circle;
            main.startSizeX = 1.5f;
            main.startSizeY = 1.5f;
            if (basket0.activeInHierarchy)
                basket0.SetActive(false);
        }
    }

    private Vector2 GetForce(Vector3 mouse)
    {
        // Pulling back shoots forward: the force points from the current mouse to the press point.
        // Example with power 5 and a press at (500,300): releasing at (400,100) gives (500,1000),
        // while releasing at (600,400) gives (-500,-500), and the y part is then raised to 300, so
        // the ball always goes up.
        Vector2 _Force = (new Vector2(startPos.x, startPos.y) - new Vector2(mouse.x, mouse.y)) * power;
       
        //Max y / Min y
        if (_Force.y > 1300f)
        {
            _Force.y = 1300f;
        }
        if (_Force.y < 300f)
        {
            _Force.y = 300f;
        }


        //Max x / Min x
        if (_Force.x > 2000f)
        {
            _Force.x = 2000f;
        }
        if (_Force.x < -2000f)
        {
            _Force.x = -2000f;
        }


        return _Force;
    }

    private bool inReleaseZone(Vector2 mouse)
    {
        // Treats a mouse x of 70 pixels or less as inside the zone.
        if (mouse.x <= 70)
        {
            return true;
        }
        return false;
    }

    void CalculatePath()
    {
        dotsTransform.gameObject.SetActive(true);

        //Calcul de la direction du tir
        Vector2 vel = GetForce(Input.mousePosition) * Time.fixedDeltaTime / GetComponent<Rigidbody2D>().mass;

        //Calcul des points de la trajectoire
        for (int i = 0; i < dotsValut; i++)
        {
            // Dot i shows where the ball will be i/30 seconds after release, so dot 30 marks one
            // second.
            float t = i / 30f;
            Vector3 point = PathPoint(transform.position, vel, t);
            // A z of -1 keeps the dots in front of objects at z 0.
            point.z = -1;
            dotsObjects[i].transform.position = point;
        }
    }

    Vector2 PathPoint(Vector2 startP, Vector2 startVel, float t)
    {
        // Constant-acceleration formula p + v·t + ½·g·t²; it uses Physics2D.gravity alone, without
        // the body's gravity scale or drag.
        return startP + startVel * t + 0.5f * Physics2D.gravity * t * t;
    }

    void HidePath()
    {
        dotsTransform.gameObject.SetActive(false);
    }

    void ShowPath()
    {
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Floor")
        {
            //Son de Rebond
            AudioController.Instance.PlayAudio(AudioController.Instance.bounseSound);
        }
        if (collision.gameObject.tag == "Rim")
        {
            //Son de rebond
            AudioController.Instance.PlayAudio(AudioController.Instance.rimSound[PlayerPrefs.GetInt("BallId")]);
            idSoundPerfect = 0;

            rim = true;
        }

        if (collision.gameObject.tag == "Wall")
        {
            if (PlayerPrefs.GetInt("BallId") == 0)
            {
                AudioController.Instance.PlayAudio(AudioController.Instance.bounseSound);
            }
            else
            {

                //Son de rebond
                AudioController.Instance.PlayAudio(AudioController.Instance.rimSound[PlayerPrefs.GetInt("BallId")]);
            }
            colWall = true;
            // The side is chosen by the ball's x: right of 0 uses the right effect, and anything
            // else, 0 included, uses the left one; the effect moves to the ball's height.
            if (gameObject.transform.position.x > 0)
            {
                WallVibRight.SetActive(true);
                WallVibRight.transform.position = new Vector3(WallVibRight.transform.position.x,
                    gameObject.transform.position.y, WallVibRight.transform.position.z);
            }
            else
            {
                WallVibLeft.SetActive(true);
                WallVibLeft.transform.position = new Vector3(WallVibLeft.transform.position.x,
                    gameObject.transform.position.y, WallVibLeft.transform.position.z);


            }
        }

        if (collision.gameObject.tag == "walLeftRight")
        {
            AudioController.Instance.PlayAudio(AudioController.Instance.bounseSound);
        }

    }


    void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.tag == "Floor")
        {
            PlayerPrefs.SetInt("Restart", 1);
            // Once the score reaches the stored maxShotToAsk, the wait button appears; otherwise
            // the restart canvas opens, without the countdown after three or more restarts counted
            // by Restart.
            if (PlayerPrefs.GetInt("scoreValue") >= PlayerPrefs.GetInt("maxShotToAsk"))
            {
                gameManager.buttonWait.SetActive(true);
            }
            else
            {
                if (PlayerPrefs.GetInt("NB_No", 0) >= 3)
                    gameManager.CountDown.SetActive(false);
                gameManager.CanvasWaitRestart.SetActive(true);
            }
            // The ball stops dead and turns kinematic, and isShot is cleared so Aim runs again;
            // the fallback timer is also reset so the next flight gets all four ticks.
            transform.GetComponent<Rigidbody2D>().velocity = new Vector2();
            transform.GetComponent<Rigidbody2D>().isKinematic = true;
            isShot = false;

            timeToWaitBug = 4f;
            timeBug = 0f;
        }


        if (collision.gameObject.tag == "Star")
        {
            //Add Star
            StartCoroutine(starAnim(collision));
            MoneyManager.Instance.AddMoney(1);
            AudioController.Instance.PlayAudio(AudioController.Instance.coinSound);
        }
    }

    IEnumerator BounceSound()
    {
        yield return new WaitForSeconds(0.1f);
        AudioController.Instance.PlayAudio(AudioController.Instance.BounceSound);
    }

    void DisableParticleSystem()
    {
        em.enabled = false;
        main.startColor = startColorPs;
        sh.shapeType = ParticleSystemShapeType.Circle;
        // Puts the trail back to its default look, with the original colour, a circle shape and a
        // size of 0.5.
        hSliderValueGPerfect = hSliderValueG;
        hSliderValueR = 0.8490566f;
        startSizeY = startSizeX = 0.5f;
        main.startSizeX = startSizeX;
        main.startSizeY = startSizeY;
        missile = false;
    }

    void EnableParticleSystem()
    {
        em.enabled = true;
        missile = true;
        main.startSizeX = startSizeX;
        main.startSizeY = startSizeY;
        // The colour is taken before G drops, and the size is applied before it grows, so the
        // first call shows the base values. Example: G 0.6046 reaches 0.0046 after six calls, and
        // the seventh clamps G to 0 and lowers R to 0.749.
        main.startColor = new ParticleSystem.MinMaxGradient(new Color(hSliderValueR, hSliderValueGPerfect, hSliderValueB, hSliderValueA), Color.yellow);
        sh.shapeType = ParticleSystemShapeType.Box;
        hSliderValueGPerfect -= 0.1f;
        if (hSliderValueGPerfect < 0f)
        {
            hSliderValueGPerfect = 0f;
            hSliderValueR -= 0.1f;
        }
        // startSizeY grows by 0.1 first, then startSizeX takes the new value.
        startSizeX = startSizeY += 0.1f;

    }

    float WallHeightOffset()
    {
        return 1;
    }

    void DisplayWall()
    {
        if (basketInRight)
        {
            // Picks the wall prefab by the stored ThemeId and places it 2 units beyond the basket
            // on the side set by basketInRight, WallHeightOffset units higher.
            _wall = Instantiate(wall[PlayerPrefs.GetInt("ThemeId")]);
            _wall.transform.position = new Vector2(basket.transform.position.x + 2, basket.transform.position.y + WallHeightOffset());
        }
        else
        {
            _wall = Instantiate(wall[PlayerPrefs.GetInt("ThemeId")]);
            _wall.transform.position = new Vector2(basket.transform.position.x - 2, basket.transform.position.y + WallHeightOffset());
        }
        PlayerPrefs.SetInt("WallisShowen", 1);
        _wall.SetActive(true);
    }

    void DisplayWall2()
    {
        if (basketInRight)
        {
            GameObject basket = GameObject.FindGameObjectWithTag("basket");
            // The wall on the opposite side is enabled first, because GameObject.Find returns only
            // active objects.
            basket.GetComponent<BasketController>().wallL.SetActive(true);
            GameObject.Find("wallL").transform.Translate(0, 0, -basket.transform.rotation.z);
        }
        else
        {
            GameObject basket = GameObject.FindGameObjectWithTag("basket");
            basket.GetComponent<BasketController>().wallR.SetActive(true);
            GameObject.Find("wallR").transform.Translate(0, 0, -basket.transform.rotation.z);
        }
        PlayerPrefs.SetInt("WallisShowen", 1);
    }

    IEnumerator vib()
    {
        Handheld.Vibrate();
        yield return new WaitForSeconds(0.25f);
        Handheld.Vibrate();
    }

    IEnumerator starAnim(Collider2D collision)
    {
        GameObject _star = Instantiate(star);
        _star.transform.position = collision.gameObject.transform.position;
        // The spawned copy's first child loses its collider so it cannot be collected again, and
        // the picked star is hidden.
        _star.transform.GetChild(0).GetComponent<Collider2D>().enabled = false;
        collision.gameObject.SetActive(false);
        yield return new WaitForSeconds(0.1f);
    }

    IEnumerator RestLightIntensity()
    {
        yield return new WaitForSeconds(0.5f);
        gameManager.DirectionalLight.SetActive(false);
    }

    IEnumerator NBSoundPerfect(int nbRepeat)
    {

    // Uses <=, so a value of 2 plays three sounds 0.1 s apart; PerfectSound needs at least five
    // entries.
    for(int i = 0; i <= nbRepeat; i++)
    {

            AudioController.Instance.PlayAudio(AudioController.Instance.PerfectSound[4]);
            yield return new WaitForSeconds(.1f);
        }
}

    public void IsKinematic()
    {
        // Makes the body dynamic and enables the collider, the same state Aim sets at release.
        transform.GetComponent<Rigidbody2D>().isKinematic = false;
        transform.GetComponent<Collider2D>().enabled = true;
    }

    public void Continue()
    {
        isShot = false;
        // Keeps the score and moves the next ask point ahead: a score of 8 with a maxShotToAsk of
        // 5 stores 13.
        PlayerPrefs.SetInt("maxShotToAsk", PlayerPrefs.GetInt("scoreValue") + gameManager.maxShotToAsk);
        GameObject basket = GameObject.FindGameObjectWithTag("basket");
        // The ball goes 1 unit above the first object tagged "basket", with its velocity cleared.
        transform.position = new Vector2(basket.transform.position.x, basket.transform.position.y + 1);
        transform.GetComponent<Rigidbody2D>().velocity = new Vector2();
    }

    public void Reset()
    {
        PlayerPrefs.SetInt("scoreValue", 0);
        PlayerPrefs.SetInt("PerfectValue", 0);
        // The score was just set to 0, so the stored ask point equals gameManager.maxShotToAsk.
        PlayerPrefs.SetInt("maxShotToAsk", PlayerPrefs.GetInt("scoreValue") + gameManager.maxShotToAsk);
        isShot = false;
        GameObject basket = GameObject.FindGameObjectWithTag("basket");
        // Unlike Continue and Restart, Reset places the ball at the basket's centre.
        transform.position = basket.transform.position;
        transform.GetComponent<Rigidbody2D>().velocity = new Vector2();
    }

    public void Restart()
    {
        // Counts restarts; the Floor trigger reads this count and hides the countdown once it
        // reaches 3.
        PlayerPrefs.SetInt("NB_No", PlayerPrefs.GetInt("NB_No", 0) + 1);
        PlayerPrefs.SetInt("scoreValue", 0);
        PlayerPrefs.SetInt("maxShotToAsk", PlayerPrefs.GetInt("scoreValue") + gameManager.maxShotToAsk);
        PlayerPrefs.SetInt("PerfectValue", 0);
        isShot = false;
        GameObject basket = GameObject.FindGameObjectWithTag("basket");
        transform.position = new Vector2(basket.transform.position.x, basket.transform.position.y + 1);
        transform.GetComponent<Rigidbody2D>().velocity = new Vector2();
        ScoreManager.Instance.AddScore(0);
        gameManager.CountDown.SetActive(true);
        

    }

}
