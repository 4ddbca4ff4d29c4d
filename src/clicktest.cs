using UnityEngine;

public class clicktest : MonoBehaviour
{
    public GameObject target;

	// Use this for initialization
	void Start ()
    {
        // This waits two seconds before combining, so LoadLevelConfig.mapTrans has to be set by
        // then.
        this.Invoke("test", 2);
	}
	
	// Update is called once per frame
	void Update ()
    {
        
	}

    void OnClick()
    {
       
    }

    void KMDebug()
    {
        Debug.Log("-----------");
        // After the meshes under target are combined, those children can no longer move
        // independently.
        StaticBatchingUtility.Combine(target);
    }

    void test()
    {
        StaticBatchingUtility.Combine(LoadLevelConfig.mapTrans.gameObject);
    }
}
