/*
 * Shows a child shadow under the ball at or below y = -1, pinned to the ball's x on a fixed floor
 * line, and hides it otherwise.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {

    void Start() {

    }

    void Update() {
        if (gameObject.transform.position.y <= -1) //바닥에 떨어진 공은 그림자를 보여줌
        {
            // Alpha drops by velocity.y / 50 each frame, so falling raises it: velocity.y = -5
            // adds 0.1.
            gameObject.transform.Find("shadowObj").GetComponent<SpriteRenderer>().color -= new Color(255, 255, 255, (gameObject.GetComponent<Rigidbody2D>().velocity.y / 50));

            // Keeps the shadow level however the ball rotates.
            gameObject.transform.Find("shadowObj").rotation = new Quaternion(0, 0, 0, 1);
            gameObject.transform.Find("shadowObj").position = new Vector3(gameObject.transform.position.x, -2.7f, 0);
        }

        else //바닥에 떨어지지 않은 공은 그림자를 감춤
        {
            gameObject.transform.Find("shadowObj").GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);
        }
    }
}
