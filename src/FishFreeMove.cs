/*
 * Moves the object back and forth along its right axis between LeftMax and RightMax at a random
 * speed. Each time it turns, it mirrors its first child so the child faces the direction of
 * travel.
 */
using UnityEngine;

public class FishFreeMove : MonoBehaviour
{
    public int speed = 1;
    public float LeftMax;
    public float RightMax;

    public bool IsRight;

    public Transform Fish;
    void Start()
    {
        Fish = transform.GetChild(0);
        // Integer Random.Range excludes the upper bound, so speed is 60 to 99.
        speed = Random.Range(60, 100);

        if (IsRight)
        {
            Fish.localEulerAngles = new Vector3(0, 180, 0);
        }
        else
        {
            Fish.localEulerAngles = new Vector3(0, 0, 0);
        }
    }

  
    void Update()
    {
        if (IsRight)
        {
            transform.localPosition += transform.right * speed * Time.deltaTime;
            // The turn happens once x has reached or passed the bound, so a large frame step can
            // carry it slightly past before it reverses.
            if (transform.localPosition.x >= RightMax)
            {
                Fish.localEulerAngles = new Vector3(0, 0, 0);
                IsRight = false;
            }
        }
        else
        {

            transform.localPosition -= transform.right * speed * Time.deltaTime;
            if (transform.localPosition.x <= LeftMax)
            {
                Fish.localEulerAngles = new Vector3(0, 180, 0);
                IsRight = true;
            }
        }
    }
}
