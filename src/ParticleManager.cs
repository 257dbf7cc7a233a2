/*
 * Scene singleton that plays particle effects for gameplay events. The Spawn methods instantiate a
 * new copy of a prefab at a position and play it. The Play and Stop methods move and restart one
 * system that is already assigned in the scene. SpawnExplosion chooses its prefab from the current
 * skin in GameProgress and from a size code. It then adds to the blasted-ball count and asks the
 * PlayerController on "Player" to shake the camera.
 */
using UnityEngine;
using DG.Tweening;
public class ParticleManager : MonoBehaviour
{
    public static ParticleManager Instance { get; set; }

    public ParticleSystem[] particleBlood;

    public ParticleSystem particleExploreDarkL;
    public ParticleSystem particleExploreLightL;

    public ParticleSystem particleExploreDarkM;
    public ParticleSystem particleExploreLightM;

    public ParticleSystem particleExploreDarkS;
    public ParticleSystem particleExploreLightS;

    public ParticleSystem particleExploreYellowL;
    public ParticleSystem particleExploreYellowM;
    public ParticleSystem particleExploreYellowS;

    public ParticleSystem particleExploreBlueL;
    public ParticleSystem particleExploreBlueM;
    public ParticleSystem particleExploreBlueS;

    public ParticleSystem particleExploreOrangeL;
    public ParticleSystem particleExploreOrangeM;
    public ParticleSystem particleExploreOrangeS;

    public ParticleSystem particleExplorePurpleL;
    public ParticleSystem particleExplorePurpleM;
    public ParticleSystem particleExplorePurpleS;

    public ParticleSystem ParticleSmoke;

    public ParticleSystem particleFireFlash;

    public ParticleSystem[] particlePaints;

    public ParticleSystem mountainSmokeParticle;

    public ParticleSystem achivementParticle;

    public ParticleSystem newRecordParticle;

    public ParticleSystem collectParticle;
    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// The effect spawns half the height below the given point: y 5 with height 2 gives y 4. The
    /// index must be within particleBlood. The copy is not destroyed here.
    /// </summary>
    public void SpawnBloodEffect(Vector3 position,int index,float height ) {
        Vector3 pos = new Vector3(position.x, position.y - height / 2, position.z);

        ParticleSystem g = Instantiate(particleBlood[index]);
        g.transform.position = pos;
        g.Play();
    }

    public void SpawnExplosion(Vector3 position, int size)
    {
        ParticleSystem g;
        Vector3 pos = position;

        int skin = GameProgress.GetInstance().GetSkin();

        // Skins 4, 5, 6, 7, 9 and 12 get one of four colors at random. Random.Range(0, 4) returns
        // 0 to 3, and 3 falls through to yellow. Every other skin uses the dark set.
        if (skin == 4 || skin == 5 || skin == 6 || skin == 7 || skin == 9||skin==12)
        {
            int random = Random.Range(0, 4);

            // Size 0 is small, 1 or 2 is medium, and any other value, including negatives, is
            // large.
            if (size == 0)//S
            {
                if (random == 0)
                {
                    g = Instantiate(particleExploreOrangeS);
                }
                else if (random == 1)
                {
                    g = Instantiate(particleExplorePurpleS);
                }
                else if (random == 2)
                {
                    g = Instantiate(particleExploreBlueS);
                }
                else
                {
                    g = Instantiate(particleExploreYellowS);
                }
            }
            else if (size == 1 || size == 2)
            {
                if (random == 0)
                {
                    g = Instantiate(particleExploreOrangeM);
                }
                else if (random == 1)
                {
                    g = Instantiate(particleExplorePurpleM);
                }
                else if (random == 2)
                {
                    g = Instantiate(particleExploreBlueM);
                }
                else
                {
                    g = Instantiate(particleExploreYellowM);
                }
            }
            else
            {
                if (random == 0)//L
                {
                    g = Instantiate(particleExploreOrangeL);
                }
                else if (random == 1)
                {
                    g = Instantiate(particleExplorePurpleL);
                }
                else if (random == 2)
                {
                    g = Instantiate(particleExploreBlueL);
                }
                else
                {
                    g = Instantiate(particleExploreYellowL);
                }
            }
        }
        else
        {
            if (size == 0)//S
            {
                g = Instantiate(particleExploreDarkS);
            }
            else if (size == 1 || size == 2)
            {
                g = Instantiate(particleExploreDarkM);
            }
            else
            {
                g = Instantiate(particleExploreDarkL);
            }
        }

        // Skin 8 is not in the colored list, so it gets the dark explosion plus a paint splash.
        // Random.Range(0, 8) gives 0 to 7, so particlePaints needs at least eight entries.
        if (skin == 8)//paint
        {
            int random = Random.Range(0, 8);
            startPaintParticle(pos, size, random);
        }

        g.transform.position = pos;
        g.Play();

      // Each explosion adds one to the blasted-ball count, whatever its size.
      GameProgress.GetInstance().AddBlastBallNum(1.0f);

        GameObject.Find("Player").GetComponent<PlayerController>().ShakeCamera(0.1f, 0.03f);
    }
    /// <summary>
    /// The splash grows only in x and z. Medium adds 0.5 and large adds 1, so a prefab scale of
    /// (1,1,1) becomes (2,1,2) when large. Size 0 keeps the prefab's scale.
    /// </summary>
    void startPaintParticle(Vector3 pos,int size, int random)
    {
        ParticleSystem g = Instantiate(particlePaints[random]);
        g.transform.position = pos;

        if (size == 0)
        {
           
        }
        else if (size == 1 || size == 2)
        {
            g.transform.localScale += new Vector3(0.5f, 0, 0.5f);
        }
        else 
        {
            g.transform.localScale += new Vector3(1f, 0, 1f);
        }

        g.Play();
    }

    public void PlayMountainSmoke(float height)
    {
        // The smoke is placed at a fixed fraction of the height, for example height 10 gives y
        // 3.545.
        mountainSmokeParticle.transform.position = new Vector3(0, height * 0.3545f, 0);
        mountainSmokeParticle.Play();
    }
    public void StopMountainSmoke()
    {
        mountainSmokeParticle.Stop();
    }

    public void PlayAchievementEffect(Vector3 position)
    {
        achivementParticle.transform.position = position;
        achivementParticle.Play();
    }

    public void StopAchievementEffect() {
        achivementParticle.Stop();
    }

    public void PlayNewRecordEffect(Vector3 position)
    {
        newRecordParticle.transform.position = position;
        newRecordParticle.Play();
    }

    public void StopNewRecordEffect()
    {
        newRecordParticle.Stop();
    }

    public void PlayCollectEffect(float y) {
        collectParticle.transform.position = new Vector3(0, y,0);
        collectParticle.Play();
    }

    public void StopCollectEffect() {
        collectParticle.Stop();
    }

    public void PlaySmokeEffect(Vector2 position)
    {
        // Stops every tween running on the main camera's transform where it is, without completing
        // it, before a new shake is requested.
        DOTween.Kill(Camera.main.transform,false);
        GameObject.Find("Player").GetComponent<PlayerController>().ShakeCamera(0.1f, 0.04f);
        // The 2D position is lifted into 3D with z set to 0.
        ParticleSmoke.transform.position = new Vector3(position.x, position.y,0);
        ParticleSmoke.Play();
    }

    public void PlayFireFlash(Vector3 position) {
        particleFireFlash.transform.position = position;
        particleFireFlash.Play();
    }
}
