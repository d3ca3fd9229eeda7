using UnityEngine;

/// <summary>
/// Projectile moving left at 1 unit per second. It explodes on touching any object in the hero
/// list.
/// </summary>
public class Bull1 : MonoBehaviour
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
                bang_effect.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                //1s sau bien mat
                Destroy(bang_effect, 0.6f);
                // Removes itself after spawning the 0.6 s explosion, so one hit per projectile.
                Destroy(this.gameObject);
            }
        }
    }
}
