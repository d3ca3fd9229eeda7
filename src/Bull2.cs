using UnityEngine;

/// <summary>
/// Projectile moving left at 1 unit per second. Its explosion is full scale, where Bull1's is 0.7.
/// </summary>
public class Bull2 : MonoBehaviour
{
    public GameObject bang;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
            transform.Translate(Vector3.left * 1f * Time.deltaTime);
        
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        foreach (GameObject hero in GamePlay.listOfHero)
        {
            if (coll.gameObject == hero)
            {
                GameObject bang_effect;
                bang_effect = Instantiate(bang, this.transform.position, bang.transform.rotation) as GameObject;
                //chuyen thanh con cua bg de ton tai trong scene
                bang_effect.transform.parent = GameObject.FindGameObjectWithTag("bg").transform;
                //scale lai kt
                bang_effect.transform.localScale = new Vector3(1f, 1f, 1f);
                //1s sau bien mat
                Destroy(bang_effect, 0.6f);
                // Removes itself after spawning the explosion, so it cannot hit a second hero.
                Destroy(this.gameObject);
            }
        }
        
    }
}
