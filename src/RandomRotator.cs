/*
 * Gives an object a random size, x position and spin, then each frame moves it toward the "Sphere"
 * object along z. Its speed builds up by the Sphere component's speed every frame, and it jumps
 * back to its start once it falls behind the sphere.
 */
using UnityEngine;

public class RandomRotator : MonoBehaviour
{
    [SerializeField]
	float tumble;

    GameObject target;
    Vector3 StartPosition;
    GameObject Sphere;
    public float speed;
    public float dif;

public float randPositionX;
public float randPositionY;
float scale;

    void Start()
    {
        Sphere = GameObject.Find("Sphere");
        dif = 0;
      tumble=Random.Range(0f, .01f);
      target = GameObject.Find("Sphere");
		 GetComponent<Rigidbody>().angularVelocity = Random.insideUnitSphere * tumble;
        speed = Random.Range(.1f, .4f);

        // Int overloads exclude the maximum, so scale is 1 to 14 and x is -150 to 149.
        scale = Random.Range(1, 15);
        randPositionX = Random.Range(-150, 150);
        randPositionY = Random.Range(-20, -60);

        transform.localScale = new Vector3(scale, scale, scale);
       transform.position=new Vector3(randPositionX,transform.position.y-randPositionY,transform.position.z);
        StartPosition = transform.position;

    }


    void Update()
    {
        // With StartPosition.z 100 and dif 30, z is sphere z plus 70; the reset below fires once
        // dif passes 100.
        transform.position = new Vector3(randPositionX, transform.position.y, (target.transform.position.z + StartPosition.z) - dif);
        speed = speed + Sphere.GetComponent<Sphere>().speed;
        dif = dif + speed;

        if ((transform.position.z) < target.transform.position.z)
        {
            transform.position = StartPosition;
            dif = 0;
        }
}
}
