using UnityEngine;

public class raycastShooter : MonoBehaviour
{
    public GameObject Opponent;
    public bool hitt;
    public float thrust;

    void Start()
    {
        thrust = 10f;
        hitt = false;
    }
    void FixedUpdate()

    {

        RaycastHit shoot;

        //shoot->RayCast info
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.forward), out shoot, 2.0f))
        {


            // The direction has length 1, so the drawn line covers only the first unit of the
            // 2-unit cast.
            Debug.DrawRay(transform.position, transform.TransformDirection(Vector3.forward), Color.red);

            Debug.Log("Did Hit" +shoot.collider.tag);


            //If the tag does not match code stops
            if (shoot.collider.tag == "Enemy")
            {
                //Once hit is true, code goes into the if state
                hitt = true;

                //call the react animation if npc is hit
                shoot.collider.gameObject.GetComponent<Animator>().SetTrigger("React");
                Debug.Log("Enemy recieved hit");
                // hitt is always true here; HealthReduction sets it back to false within the same
                // physics step.
                if (hitt)
                {
                    //To make sure hit isnt counting as more then 1
                    HealthReduction();
                }
            }
           
        }


    }
    

   
  //Called when hit
    public void HealthReduction()
    {
        hitt = false;
    }

}
