using UnityEngine;

public class TriggerHideCar : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GameMgr.Instance.triggerHideCar = gameObject;
    }

    void OnTriggerEnter(Collider col)
    {
        // AI cars go back to the pool, while AddTime objects are only deactivated.
        if (col.tag == "AI")
        {
            PoolManager.Instance.HideObject(col.gameObject,true);
        }
        if(col.tag == "AddTime")
        {
            col.gameObject.SetActive(false);
        }
    }
}
