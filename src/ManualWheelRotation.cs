/*
 * Spins a wheel mesh about its local x axis at a stepped speed chosen from the car's speed. While
 * grounded, it plays or stops tire particles around 10 speed units. Static collision events from
 * VehicalFunctionality set the grounded flag and switch the particles.
 */
using UnityEngine;

public class ManualWheelRotation : MonoBehaviour {
	private Transform trans;
	public float speed;
    public RCC_CarControllerV3 car;
    public Vector3 rotationAngle = Vector3.zero;
    public GameObject particals;
    ParticleSystem tirePartical;
    bool isParticalRunning = false;
    bool isOnGround = false;

    // Use this for initialization
    void Start () {
        trans =  GetComponent<Transform>();
		tirePartical=  particals.GetComponent<ParticleSystem>();
		rotationAngle=gameObject.transform.rotation.eulerAngles;
		

    }

    void OnEnable()
    {
      VehicalFunctionality.carCollide_Enter+=tireFloat;
      VehicalFunctionality.carCollide_Exit+=tireNormal;
	}
	void OnDisable()
    {
      VehicalFunctionality.carCollide_Enter-=tireFloat;
      VehicalFunctionality.carCollide_Exit-=tireNormal;
	}

	// Update is called once per frame
	void Update ()
	{
        if (car != null) {
			// Speed bands: below 3 gives 0, below 10 gives 200, below 30 gives 300, below 50 gives
			// 500, and above 50 gives 800 degrees per second. At exactly 50 no branch matches, so
			// the previous speed is kept.
			if (car.speed < 3f)
			{
				speed = 0;
			}
			else if (car.speed < 10f)
			{
				speed = 200;
			}
			else if (car.speed < 30f) 
			{
				speed = 300;
			}
			else if (car.speed < 50f) 
			{
				speed = 500;
			}
			else if (car.speed > 50f) 
			{
				speed = 800;
			}
			
			// Degrees per second times deltaTime, e.g. 300 at 60 fps turns the wheel 5 degrees
			// each frame.
			transform.Rotate (Vector3.right *Time.deltaTime*speed,Space.Self);
			if(isOnGround)
			{
				// The flag keeps Play from restarting every frame above 10. Below 10, Stop is
				// called each frame, and at exactly 10 nothing changes.
				if (car.speed > 10 && isParticalRunning == false) {
					isParticalRunning=true;
					tirePartical.Play();
				} 
				else if (car.speed < 10) 
				{
					isParticalRunning=false;
					tirePartical.Stop();
				}
			}

				
		}
        
	}
    /// <summary>
    /// The events are static, so every subscribed wheel reacts each time either event is raised.
    /// </summary>
    void tireFloat()
    {
       	isParticalRunning=true;
		// The null check covers an enter event that arrives before Start has set tirePartical.
		if(tirePartical)
		{
        tirePartical.Play();
		}
        isOnGround = true;
    }

    void tireNormal()
    {
        isParticalRunning = false;
        tirePartical.Stop();
        isOnGround = false;
    }
}
