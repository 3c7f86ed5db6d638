/*
 * Pushes a 2D ball with impulses on collision: upward off Ground, away from a player's reference
 * object when one of four named players touches it while GlobalValues.buttonPressed is set, and
 * four times as hard upward off LCollider or RCollider.
 */
using UnityEngine;

public class ballKicking : MonoBehaviour
{
    public Rigidbody2D ballBody;
    public float speed;
    public GameObject left1,left2,right1,right2;
    public GameObject leftBasket,rightBasket;

    // Start is called before the first frame update
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
     

    }

    /// <summary>
    /// Fires every physics step while contact lasts, so the upward push repeats for as long as the
    /// ball touches Ground.
    /// </summary>
    private void OnCollisionStay2D(Collision2D other)
    {
        if(other.gameObject.name == "Ground"){
            // The impulse is speed times the fixed step, so speed 500 with a 0.02 step gives 10
            // upward.
            ballBody.AddForce(Vector2.up * speed * Time.fixedDeltaTime,ForceMode2D.Impulse);
        }
        
    }
    private void OnCollisionEnter2D(Collision2D other) {
        if(other.gameObject.name == "Ground"){
            ballBody.AddForce(Vector2.up * speed * Time.fixedDeltaTime,ForceMode2D.Impulse);
        }

        if(this.gameObject.name == "Ball"){
        if(GlobalValues.buttonPressed){
            if(other.gameObject.name == "RFPlayer"){
            // Points from the reference object to the ball, so the ball moves away from it;
            // normalizing makes the kick size independent of distance.
            Vector3 rK = this.transform.position - left1.transform.position;
            rK.Normalize();
            ballBody.AddForce(rK * speed * Time.fixedDeltaTime,ForceMode2D.Impulse);
        }
         if(other.gameObject.name == "RRPlayer"){

              Vector3 rK = this.transform.position - left2.transform.position;
            rK.Normalize();
            ballBody.AddForce(rK * speed * Time.fixedDeltaTime,ForceMode2D.Impulse);
            
        }
        if(other.gameObject.name == "GFPlayer"){
            Vector3 yK = this.transform.position - right1.transform.position;
            yK.Normalize();
            ballBody.AddForce(yK * speed * Time.fixedDeltaTime,ForceMode2D.Impulse);

            
        }
        if(other.gameObject.name == "GRPlayer"){
            Vector3 yK = this.transform.position - right2.transform.position;
            yK.Normalize();
            ballBody.AddForce(yK * speed * Time.fixedDeltaTime,ForceMode2D.Impulse);

        }
        }
        
        }

        if(other.gameObject.name == "LCollider"){

            Vector3 d = other.gameObject.transform.position - rightBasket.transform.position;
            d.Normalize();
            // Four times the ground impulse, which is 40 with the numbers above.
            ballBody.AddForce(Vector2.up * speed * Time.fixedDeltaTime * 4,ForceMode2D.Impulse);

        }
        if(other.gameObject.name == "RCollider"){

            Vector3 d = other.gameObject.transform.position - leftBasket.transform.position;
            d.Normalize();
            ballBody.AddForce(Vector2.up * speed * Time.fixedDeltaTime * 4,ForceMode2D.Impulse);
        }
    }
    }
