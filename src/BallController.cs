using TMPro;
using UnityEngine;
using UnityEngine.UI;

// A ball's reaction to a projectile: one off its number per hit; at zero it explodes, drops coins and
// splits into two smaller balls.
public class BallController : MonoBehaviour
{
    // 0 to 3 for Ball_s, Ball_m, Ball_l and Ball_xl.
    public int size;

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag != "Fire")
        {
            return;
        }

        Destroy(coll.gameObject);
        PlayerController player = GameObject.Find("Player").GetComponent<PlayerController>();
        TextMesh number = GetComponentInChildren<TextMesh>();
        int left = int.Parse(number.text) - 1;
        number.text = left.ToString();
        GetComponentInChildren<TextMeshPro>().text = left < 1000 ? left.ToString() : (left / 1000f).ToString("f1") + "K";
        player.AddScore(1);

        if (left <= 0)
        {
            ParticleManager.Instance.SpawnExplosion(transform.position, size);
            player.SpawnCoins(transform.position);
            if (size > 0)
            {
                // The children take their values from the ball's original number, kept in its UI Text.
                player.StartSeparateBalls(GetComponent<Text>().text, transform.position, size);
            }
            Destroy(gameObject);
        }
    }
}
