/*
 * Places this object at a random x between -10 and 10 and gives it a random colour from Mycolor.
 * Each frame it rises toward y = 0 and, if Move is set, slides left and right. On start, its first
 * child is shown only when the saved score has passed a saved threshold. When a Sphere-tagged
 * collider leaves its trigger, it plays an animation, enables vibration shortly after, and
 * destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class NextPlan : MonoBehaviour
{
    public float speed;
    public float speedY;
    private float _x;
    private float _y;

    public float MinMaxXMove;
    public float MaxYMove;

    GameObject gameManager;

    int min;
    int max;

    public float minXPosition;
    public float maxXPosition;

    public bool Move;
    float x;
    private float time;

    public Color[] Mycolor;

    public Renderer rend;
    public Color colorStart = Color.blue;
    public Color colorEnd = Color.green;
    public float duration = 1f;

    void Start()
    {
        // If the saved score beats the threshold, the threshold moves to score plus AddToShowStar,
        // so the child shows again only once the score passes that new mark.
        if (PlayerPrefs.GetInt("scoreValue") > PlayerPrefs.GetInt("maxBounceToShowStar"))
        {
            PlayerPrefs.SetInt("maxBounceToShowStar", PlayerPrefs.GetInt("scoreValue") + PlayerPrefs.GetInt("AddToShowStar"));
            transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }


        minXPosition =10f;
        MaxYMove = 0;

           
       speedY = 5f;
        // Both bounds are 10, so PositionPlan draws x between -10 and 10.
        maxXPosition = minXPosition;

        speed = Mathf.Clamp(speed, 3f, 10f);
        
        PositionPlan();
        
        MinMaxXMove = Mathf.Clamp(MinMaxXMove, 4f, 10f);

        // Random.Range with int arguments excludes 9, so indices 0 to 8 are drawn and Mycolor
        // needs at least nine entries.
        GetComponent<Renderer>().material.color =Mycolor[Random.Range(0, 9)];
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Sphere")
        {
            GetComponent<Animator>().SetTrigger("Yellow");

            StartCoroutine(Vibrate());

            // The object is destroyed five seconds after the sphere leaves, which gives the
            // animation and vibration time to play.
            Destroy(gameObject, 5);

        }
    }
    IEnumerator Vibrate()
    {
        yield return new WaitForSeconds(0.1f);

        GetComponent<Vibrate>().enabled = true;
    }
    void Update()
    {
        MoveV();

        if (Move)
            MoveH();
    }

    private void MoveH()
    {
        _x = transform.position.x + speed * Time.deltaTime;


        // Exact equality works because the clamp below sets x exactly to the bound. For example,
        // with bound 4, x 3.95, speed 3 and deltaTime 0.02, x becomes 4.01 and is clamped to 4,
        // and on the next frame the direction flips.
        if (transform.position.x == MinMaxXMove || transform.position.x == -MinMaxXMove)
        {
            speed = -speed;
            _x = transform.position.x + speed * Time.deltaTime;
        }
        transform.position = new Vector3(Mathf.Clamp(_x, -MinMaxXMove, MinMaxXMove), transform.position.y, transform.position.z);
    }

    private void MoveV()
    {
        _y = transform.position.y + speedY * Time.deltaTime;

      

        // The object rises at speedY until y reaches MaxYMove, which is 0 after Start; -15 is the
        // lower limit.
        transform.position = new Vector3(transform.position.x,
            Mathf.Clamp(_y,- 15, MaxYMove), transform.position.z);
    }
    void PositionPlan()
    {
        float a = Random.Range(-minXPosition, maxXPosition);
        x = Mathf.Clamp(a, transform.position.x-minXPosition, transform.position.x + maxXPosition);
        x = Mathf.Clamp(x, -minXPosition, maxXPosition);

        transform.position = new Vector3(x, transform.position.y, transform.position.z);

    }
}
