// 계산된 contact에 따라 파티클이 튀도록 하는 파티클 파일.
// 화면 밖으로 공이 나가지 않게 하기 위해 사용
using UnityEngine;

public class QuadController : MonoBehaviour {

    void Start() {

    }

    void Update() {

    }
    void OnCollisionEnter2D(Collision2D coll) {
        // Vector2 is a struct, so velocity is a copy. Edits below only take effect when it is written
        // back at the end.
        Vector2 velocity = coll.gameObject.GetComponent<Rigidbody2D>().velocity;

        //튕겨질 때 적용될 속도를 ball object의 velocity에 강제로 설정함.

        if (coll.gameObject.tag == "Ball_s") {
            velocity.y = 5.5f;
        }

        else if (coll.gameObject.tag == "Ball_m") {
            velocity.y = 6.0f;
        }

        else if (coll.gameObject.tag == "Ball_l") {
            velocity.y = 7f;
        }

        else if (coll.gameObject.tag == "Ball_xl") {
            velocity.y = 8f;
            int skin = GameProgress.GetInstance().GetSkin();
            // The extra animation and sound run only for skin 2 on the largest ball.
            if (skin == 2)
            {
                SkinAnimation.Instance.PlayRockBob();
                AudioManager.Instance.PlayCrashSoundForGoldSkin();
            }
        }

        if (!(coll.gameObject.tag == "Coin_y" || coll.gameObject.tag == "Coin_b" || coll.gameObject.tag == "Coin_p" ||
            coll.gameObject.tag == "Coin_r"))     //코인과의 충돌이 아닐 때만 실행처리
        {
            // Smoke and the crash sound fire once per contact point, so a two-point hit plays the
            // sound twice.
            foreach (ContactPoint2D contact in coll.contacts) //contact point가 여러개 계산됨.
            {
                Vector2 coordinate = contact.point;
                ParticleManager.Instance.PlaySmokeEffect(coordinate);
                AudioManager.Instance.PlaySingleCrashSound();
            }
        }

        // Only y is replaced, so horizontal speed carries through the bounce. Balls with other
        // tags, coins included, get their velocity written back unchanged.
        coll.gameObject.GetComponent<Rigidbody2D>().velocity = velocity;
    }
}
