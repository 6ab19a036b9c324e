/*
 * Stacks maxI asteroid clones under this object, the first at its position and each later one 20
 * units further in z. The x and y offsets stay zero.
 */
using UnityEngine;

public class CreateAsteroid : MonoBehaviour
{
    public GameObject Asteroid;
    public Vector3 LastPosition;
    int i;
    float x;
    float y;
    int NbChild;
    public float z = 20;
    public int maxI = 5;
    private void Start()
    {
        Plans(maxI);
        // Read after Plans, so the count includes the asteroids just spawned.
        NbChild = transform.childCount;
    }
    public void Plans(int maxI)
    {
        i = 0;
        x = 0;
        y = 0;
        while (i < maxI)
        {
            CreatePlan();
        }
    }
    public void CreatePlan()
    {
        // The clone replaces Asteroid, so later copies come from the previous clone.
        Asteroid = Instantiate(Asteroid);

        Asteroid.transform.parent = gameObject.transform;
        if (i == 0)
        {
            Asteroid.transform.position = gameObject.transform.position;
            LastPosition = Asteroid.transform.position;
        }
        else
        {
            Asteroid.transform.position = new Vector3(LastPosition.x + x, LastPosition.y + y, LastPosition.z + z);
            LastPosition = Asteroid.transform.position;

        }
        i++;
    }
}
