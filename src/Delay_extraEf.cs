using UnityEngine;
public class Delay_extraEf : MonoBehaviour {
    float dis_delay;
	// Use this for initialization
	void Start () {
	}
    void OnEnable()
    {
        animation.Play("uvU_rotY_01");
        // The timer restarts on each enable, and after 3 seconds the object turns itself off.
        dis_delay = 3.0f;
    }
	// Update is called once per frame
	void Update () {
        dis_delay -= Time.deltaTime;
        if(dis_delay<=0){
            gameObject.active=false;
            animation.Stop();
        }
	}
}
