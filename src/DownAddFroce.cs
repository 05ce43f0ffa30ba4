/*
 * Moves its object in a straight line at a velocity of (x, y) units per second, updating
 * transform.position directly each frame. Start sets a random velocity with x from 0 to 9 and y
 * from -9 to 0. Any trigger contact rerolls the velocity, and touching an object named Bottem,
 * Left, Top or Right also forces the matching component's sign away from that object.
 */
using UnityEngine;
using UnityEngine.UI;
public class DownAddFroce : MonoBehaviour
{
    public Rigidbody2D Down;
    private Dir dir;
    public int x;
    public int y;
	// Use this for initialization
	void Start ()
    {
        dir = Dir.top;
        x = Random.Range(0, 10);
        y = Random.Range(0, 10);
        y = -y;
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (dir == Dir.bot)
        {
            transform.position += new Vector3(x, y, 0) * Time.deltaTime;
        }
        else if (dir == Dir.left)
        {
            transform.position += new Vector3(x, y, 0) * Time.deltaTime;
        }
        else if (dir == Dir.top)
        {
            transform.position += new Vector3(x, y, 0) * Time.deltaTime;
        }
        else
        {
            transform.position += new Vector3(x, y, 0) * Time.deltaTime;
        }
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Picks x from -10 to 9 and sets y to 10 minus |x|, so the two sizes sum to 10; for
        // example, x -7 gives y 3. Results where either size is 2 or less fall back to (-3, -5).
        x = Random.Range(-10, 10);

        y = 10 - Mathf.Abs(x);
        if (Mathf.Abs(x) <= 2 || y <= 2)
        {
            x = -3;
            y = -5;
        }
        // Example: touching Left with x -7 and y 3 gives velocity (7, 3), moving right. Any other
        // name keeps the rolled signs.
        if (other.gameObject.name == "Bottem")
        {
            y = Mathf.Abs(y);
            dir = Dir.bot;
        }
        else if (other.gameObject.name == "Left")
        {
            x = Mathf.Abs(x);
            dir = Dir.left;
        }
        else if (other.gameObject.name == "Top")
        {
            y = -Mathf.Abs(y);
            dir = Dir.top;
        }
        else if (other.gameObject.name == "Right")
        {
            x = -Mathf.Abs(x);
            dir = Dir.right;
        }
    }
}
