/*
 * Spawns a row of plan objects as children of this object, each a fixed z step beyond the last.
 * Start arms a 60-second timer and builds maxI plans. CreatePlan can extend the row later, because
 * LastPosition and the counter persist.
 */
using UnityEngine;

public class CreateAllPlans : MonoBehaviour
{
    public GameObject NextPlanGo;
    public Vector3 LastPosition;
    int i;
    float x;
    float y;
    public float z = 20;
    public int maxI = 5;
    float time;
    float timeTowait;
    private void Start()
    {
        timeTowait = 60;
        time = Time.time + timeTowait;
        Plans(maxI);
    }
    public void Plans(int maxI)
    {
        // Resetting the counter puts the first plan on the spawner; a maxI of zero or less creates
        // nothing.
        i = 0;
        x = 0;
        y = 0;

        while (i < maxI)
        {
            CreatePlan(false);
        }
    }
    public void DeletAllChild()
    {

        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
    }
    public void CreatePlan(bool newplan)
    {
        // NextPlanGo is replaced by the clone, so each plan is copied from the previous clone.
        NextPlanGo = Instantiate(NextPlanGo);

        NextPlanGo.transform.parent = gameObject.transform;
        if (i == 0)
        {
            NextPlanGo.transform.position = gameObject.transform.position;
            LastPosition = NextPlanGo.transform.position;
        }
        else
        {
            if (newplan)
            {
                NextPlanGo.transform.position = new Vector3(LastPosition.x + x, LastPosition.y - 15f, LastPosition.z + z);
                LastPosition = NextPlanGo.transform.position;
            }

            else
            {
                NextPlanGo.transform.position = new Vector3(LastPosition.x + x, LastPosition.y, LastPosition.z + z);
                LastPosition = NextPlanGo.transform.position;
            }
        }
        // Plans built in Start stay still. Once due, the timer rearms for 55 seconds (60 - 5,
        // clamped to 1..100), and speed moves one step away from zero: -3 becomes -4, and 0
        // becomes 1.
        if (Time.time > time)
        {
            NextPlanGo.GetComponent<NextPlan>().Move = true;
            time = Time.time + Mathf.Clamp(timeTowait - 5, 1, 100);
            NextPlanGo.GetComponent<NextPlan>().MinMaxXMove++;

            if (NextPlanGo.GetComponent<NextPlan>().speed < 0)
            {
                NextPlanGo.GetComponent<NextPlan>().speed--;

            }
            else
            {
                NextPlanGo.GetComponent<NextPlan>().speed++;
            }
        }
        else
        {
            NextPlanGo.GetComponent<NextPlan>().Move = false;

        }
        i++;
    }
}
