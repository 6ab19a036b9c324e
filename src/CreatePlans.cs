/*
 * At Start, spawns maxI copies of NextPlanGo under this object, each placed one (x, y, z) step
 * past the last.
 */
using UnityEngine;

public class CreatePlans : MonoBehaviour
{
    public GameObject NextPlanGo;
    public Vector3 LastPosition;

    private int i;
    private float x;
    private float y;
    public float z = 20f;
    public int maxI = 5;

    void Start()
    {
        Plans(maxI);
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
        // The field now holds the clone, so the next copy is cloned from it rather than from the
        // first object.
        NextPlanGo = Instantiate(NextPlanGo);
        NextPlanGo.transform.parent = gameObject.transform;
        if (i == 0)
        {
            NextPlanGo.transform.position = gameObject.transform.position;
            LastPosition = NextPlanGo.transform.position;
        }
        else
        {
            // With x and y at zero and z = 20, the copies sit at z offsets 0, 20, 40, 60 and 80.
            NextPlanGo.transform.position = new Vector3(LastPosition.x + x, LastPosition.y + y, LastPosition.z + z);
            LastPosition = NextPlanGo.transform.position;
        }
        i++;
    }
}
