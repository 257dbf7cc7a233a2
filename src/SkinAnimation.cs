/*
 * Shows, hides and animates per-skin scenery with DOTween. The skin index from GameProgress
 * selects which objects EnterStage activates, which tweens StartStageTweens builds, which
 * sequences RestartStageTweens replays and which objects LeaveStage deactivates. The Show methods
 * record start positions into the shared firstPosition, secondPosition and boat2Position fields,
 * and the Start methods compute tween targets from them, so a stage's Show must run before its
 * Start. Several stages reuse those fields, so each Show overwrites what the previous skin left
 * there. One instance is exposed through the static Instance property set in Awake.
 */
using DG.Tweening;
using UnityEngine;

public class SkinAnimation : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it is null until this component has awakened, and a second instance
    /// would replace the first.
    /// </summary>
    public static SkinAnimation Instance { get; set; }
    private void Awake()
    {
        SkinAnimation.Instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
   
    }

    #region  GreenLand
    public GameObject man1;
    public GameObject man2;
    public GameObject rock1;
    public GameObject rock2;
    bool rockAni = false;
    public GameObject tree;
    public GameObject boat;
    public GameObject boat2;
    public GameObject island;
    public int boatTime = 60;
    Vector3 firstPosition;
    Vector3 secondPosition;
    Vector3 boat2Position;
    Quaternion savedRotation;
    Sequence rockSequence;
    Sequence treeSequence;
    Sequence boatSequence;
    Sequence boat2Sequence;
    
    /// <summary>
    /// Activates the current skin's scenery. Index 0, and any index without a branch (8, 9 or above
    /// 14), leaves everything unchanged.
    /// </summary>
    public void EnterStage()
    {
        int index = GameProgress.GetInstance().GetSkin();
        if (index == 0)
        {
        }
        else if (index == 1)
        {
            ShowIslandStage();
        }
        else if (index == 2)
        {
            ShowRockStage();
        }
        else if (index == 3)
        {
            ShowPyramidStage();
        }
        else if (index == 4)
        {
            ShowDragonStage();
        }
        else if (index == 5)
        {
            ShowOrangeStage();
        }
        else if (index == 6)
        {
            ShowSpiderStage();
        }
        else if (index == 7)
        {
            ShowCastle();
        }
        else if (index == 10)
        {
            ShowJapEnv();
        }
        else if (index == 11)
        {
            ShowIceLand();
        }
        else if (index == 12)
        {
            ShowFutureCircle();
        }
        else if (index == 13)
        {
            ShowMoulan();
        }
        else if (index == 14)
        {
            ShowTemple();
        }
    }
    /// <summary>
    /// Uses the same index mapping as EnterStage but reads the skin again. It has to run before the
    /// skin changes, or it hides the new skin's objects instead of the old ones.
    /// </summary>
    public void LeaveStage()
    {
        int index = GameProgress.GetInstance().GetSkin();
        if (index == 0)
        {
        }
        else if (index == 1)
        {
            HideIslandStage();
        }
        else if (index == 2)
        {
            HideRockStage();
        }
        else if (index == 3)
        {
            HidePyramidStage();
        }
        else if (index == 4)
        {
            HideDragonStage();
        }
        else if (index == 5)
        {
            HideOrangeStage();
        }
        else if (index == 6)
        {
            HideSpiderStage();
        }
        else if (index == 7)
        {
            HideCastle();
        }
        else if (index == 10)
        {
            HideJapEnv();
        }
        else if (index == 11)
        {
            HideIceLand();
        }
        else if (index == 12)
        {
            HideFutureCircle();
        }
        else if (index == 13)
        {
            HideMoulan();
        }
        else if (index == 14)
        {
            HideTemple();
        }
    }

    /// <summary>
    /// Builds and starts the current skin's tweens. Index 2 has no branch here, because its rocks
    /// move only through PlayRockBob.
    /// </summary>
    public void StartStageTweens()
    {
        int index = GameProgress.GetInstance().GetSkin();
        if (index == 0)
        {
        }
        else if (index == 1)
        {
            StartTreeBoatTweens();
        }
        else if (index == 3)
        {
            StartCamelTween();
        }
        else if (index == 4)
        {
            StartEggDragonTweens();
        }
        else if (index == 5)
        {
            StartOrangeTween();
        }
        else if (index == 6)
        {
            StartCobwebSpiderTweens();
        }
        else if (index == 7)
        {
            BurstBatCloud();
        }
        else if (index == 10)
        {
            BurstFlowers();
        }
        else if (index == 11)
        {
            EmptyStage();
        }
        else if (index == 12)
        {
            StartFutureCircle();
        }
        else if (index == 13)
        {
            StartMoulanWheel();
        }
        else if (index == 14)
        {
            EmptyStage2();
        }
    }

    public void FixedUpdate()
    {
        
    }

    /// <summary>
    /// Plays one bob of both rocks and is ignored while a bob is running, since rockAni stays true
    /// until the final callback. The steps run in order: rock1 up 0.3, rock2 up 0.3, rock1 down
    /// with an overshooting ease and a short z shake, rock2 the same, then a 1 s pause. That totals
    /// 4 × 0.5 + 2 × 0.08 + 1 = 3.16 s. The targets are absolute heights taken in ShowRockStage, so
    /// that method must run first.
    /// </summary>
    public void PlayRockBob()
    {
        if (rockAni == false)
        {
            rockAni = true;

            rockSequence = DOTween.Sequence();
            rockSequence.Append(rock1.transform.DOMoveY(firstPosition.y + .3f, .5f).SetEase(Ease.OutSine));
            rockSequence.Append(rock2.transform.DOMoveY(secondPosition.y + .3f, .5f).SetEase(Ease.OutSine));
            rockSequence.Append(rock1.transform.DOMoveY(firstPosition.y, .5f).SetEase(Ease.OutBack));
            rockSequence.Append(rock1.transform.DOShakeRotation(.08f, new Vector3(0, 0, 10), 10, 90, true));
            rockSequence.Append(rock2.transform.DOMoveY(secondPosition.y, .5f).SetEase(Ease.OutBack));
            rockSequence.Append(rock2.transform.DOShakeRotation(.08f, new Vector3(0, 0, 10), 10, 90, true));
            rockSequence.AppendInterval(1f);
            // Clearing the flag here, after the pause, allows the next bob. Kill(false) ends the
            // sequence without forcing it to complete.
            rockSequence.AppendCallback(() =>
            {
                rockAni = false;
                rockSequence.Kill(false);
            });
        }
      
    }
    public void ShowRockStage()
    {
        // These are the rest heights that PlayRockBob lifts from and returns to.
        firstPosition = rock1.transform.position;
        secondPosition = rock2.transform.position;
        man1.SetActive(true);
        man2.SetActive(true);
        rock1.SetActive(true);
        rock2.SetActive(true);
    }
    public void HideRockStage()
    {
        man1.SetActive(false);
        man2.SetActive(false);
        rock1.SetActive(false);
        rock2.SetActive(false);       
    }
    /// <summary>
    /// Rewinds and replays the current skin's sequences, including their start delays, because
    /// Restart(true, -1) leaves each delay unchanged. It relies on StartStageTweens having built
    /// them for this skin. Indexes 7, 10 and 11 only burst particles or do nothing, so they have no
    /// branch.
    /// </summary>
    public void RestartStageTweens()
    {
        int index = GameProgress.GetInstance().GetSkin();

        if (index == 0)
        {
       
        }
        else if (index == 1)
        {
            treeSequence.Restart(true, -1);
            boatSequence.Restart(true, -1);
            boat2Sequence.Restart(true, -1);
        }
        else if (index == 2)
        {
            rockSequence.Restart(true, -1);
        }
        else if (index == 3)
        {
            pyramidSequence.Restart(true, -1);
        }
        else if (index == 4)
        {
            dragon1Sequence.Restart(true, -1);
            dragon2Sequence.Restart(true, -1);
            eggSequence.Restart(true, -1);
        }
        else if (index == 5)
        {
            orangSequence.Restart(true, -1);
        }
        else if (index == 6)
        {
            cobwebSequence.Restart(true, -1);
            spiderSequence.Restart(true, -1);
        }
        else if (index == 12)
        {
            futureSequence.Restart(true, -1);
        }
        else if (index == 13)
        {
            framerSequence.Restart(true, -1);
        }
        else if (index == 14)
        {
        }
    }
    public void StartTreeBoatTweens()
    {
        treeSequence = DOTween.Sequence();
        // The tree sways between z = 15 and z = −15 degrees, taking 15 s each way, for a 30 s
        // loop.
        treeSequence.Append(tree.transform.DORotate(new Vector3(0, 0, 15), 15, RotateMode.Fast));
        treeSequence.Append(tree.transform.DORotate(new Vector3(0, 0, -15), 15, RotateMode.Fast));
        treeSequence.SetLoops(-1);

        // The boat crosses to its x mirrored about 0, waits boatTime, then crosses back. With
        // boatTime 60 and a start x of 4, it goes 4 → −4 over 60 s, waits 60 s, then −4 → 4 over
        // 60 s, a 180 s loop. The home x comes from ShowIslandStage.
        boatSequence = DOTween.Sequence();
        boatSequence.Append(boat.transform.DOMoveX(-secondPosition.x, boatTime));
        boatSequence.Append(boat.transform.DOMoveX(secondPosition.x, boatTime).SetDelay(boatTime));
        boatSequence.SetLoops(-1);

        // The second boat also adds a boatTime pause at the end and waits boatTime before
        // starting. With the default that makes a 240 s loop, so it stays out of step with the
        // first boat.
        boat2Sequence = DOTween.Sequence();
        boat2Sequence.Append(boat2.transform.DOMoveX(-boat2Position.x, boatTime));
        boat2Sequence.Append(boat2.transform.DOMoveX(boat2Position.x, boatTime).SetDelay(boatTime));
        boat2Sequence.AppendInterval(boatTime);
        boat2Sequence.SetDelay(boatTime);
        boat2Sequence.SetLoops(-1);
    }
    public void ShowIslandStage()
    {
        // StartTreeBoatTweens reads secondPosition and boat2Position as the two boats' home x
        // values.
        savedRotation = tree.transform.rotation;
        secondPosition = boat.transform.position;
        boat2Position = boat2.transform.position;
        island.SetActive(true);
        boat.SetActive(true);
        boat2.SetActive(true);
    }

    public void HideIslandStage()
    {
        island.SetActive(false);
        boat.SetActive(false);
        boat2.SetActive(false);
    }

    #endregion

    #region Sea Of Land
    public GameObject dragon1;
    public GameObject dragon2;
    public GameObject terron;
    public GameObject egg;
    Sequence dragon1Sequence;
    Sequence dragon2Sequence;
    Sequence eggSequence;
    /// <summary>
    /// Seconds for one crossing by each dragon. Different values keep the two out of step.
    /// </summary>
    public int dragon1Time = 6;
    public int dragon2Time = 8;
    

    public void StartEggDragonTweens()
    {
        // The egg shakes about z for 1 s, then rests 5 s, repeating every 6 s.
        eggSequence = DOTween.Sequence();
        eggSequence.Append(egg.transform.DOShakeRotation(1f, new Vector3(0, 0, 50), 10, 90, true));
        eggSequence.AppendInterval(5);
        eggSequence.SetLoops(-1);


        dragon1Sequence = DOTween.Sequence();
        // Each dragon crosses to its mirrored x, turns to y = 180 over 0.1 s, and crosses back.
        // With dragon1Time 6, one loop takes 6 + 0.1 + 6 + 0.1 = 12.2 s.
        dragon1Sequence.Append(dragon1.transform.DOMoveX(-firstPosition.x, dragon1Time));
        dragon1Sequence.Append(dragon1.transform.DORotate(new Vector3(0, 180, 0), .1f));
        dragon1Sequence.Append(dragon1.transform.DOMoveX(firstPosition.x, dragon1Time));
        dragon1Sequence.Append(dragon1.transform.DORotate(new Vector3(0, 180, 0), .1f) );
        dragon1Sequence.SetLoops(-1);


        dragon2Sequence = DOTween.Sequence();
        dragon2Sequence.Append(dragon2.transform.DOMoveX(- secondPosition.x, dragon2Time));
        dragon2Sequence.Append(dragon2.transform.DORotate(new Vector3(0, 180, 0), .1f));
        dragon2Sequence.Append(dragon2.transform.DOMoveX(secondPosition.x, dragon2Time));
        dragon2Sequence.Append(dragon2.transform.DORotate(new Vector3(0, 180, 0), .1f));
        dragon2Sequence.SetLoops(-1);
    }

    public void ShowDragonStage()
    {
        savedRotation = egg.transform.rotation;
        // These overwrite the shared position fields, which StartEggDragonTweens reads as the
        // dragons' home x values.
        firstPosition = dragon1.transform.position;
        secondPosition = dragon2.transform.position;
        dragon1.SetActive(true);
        dragon2.SetActive(true);
        terron.SetActive(true);
        egg.SetActive(true);
    }
    public void HideDragonStage()
    {
        dragon1.SetActive(false);
        dragon2.SetActive(false);
        terron.SetActive(false);
        egg.SetActive(false);
    }

    #endregion

    #region China
    public GameObject orang;
    public GameObject bush;
    Sequence orangSequence;
    /// <summary>
    /// Durations in seconds. They are read when a stage's sequences are built, so a change takes
    /// effect at the next Start call.
    /// </summary>
    public int orangTime = 2;
    public int camelTime = 100;
    public int spiderTime = 2;
    public int cobwebTime = 5;
    public void StartOrangeTween()
    {
        orangSequence = DOTween.Sequence();
        // The orang falls to world y = 0, holds 5 s, springs back to its start height with an
        // elastic ease, then waits 10 s. With orangTime 2, one loop lasts 2 + 5 + 1 + 10 = 18 s.
        orangSequence.Append(orang.transform.DOMoveY(0, orangTime).SetEase(Ease.InCirc));
        orangSequence.Append(orang.transform.DOMoveY(firstPosition.y, 1).SetDelay(5).SetEase(Ease.InElastic, .5f, 1.5f));
        orangSequence.AppendInterval(10);
        orangSequence.SetLoops(-1);

    }

    public void ShowOrangeStage()
    {
        // This is the height StartOrangeTween's return leg goes back to.
        firstPosition = orang.transform.position;
        orang.SetActive(true);
        bush.SetActive(true);
    }

    public void HideOrangeStage()
    {
        orang.SetActive(false);
        bush.SetActive(false);
    }

    #endregion

    #region Desert

    public GameObject pyramid;
    public GameObject camel;    
    Sequence pyramidSequence;
    public void StartCamelTween()
    {
        pyramidSequence = DOTween.Sequence();       
        // The camel crosses to its mirrored x over camelTime, turns, and crosses back. With the
        // default of 100 s each way, a loop takes 200.2 s.
        pyramidSequence.Append(camel.transform.DOMoveX(-firstPosition.x, camelTime));
        pyramidSequence.Append(camel.transform.DORotate(new Vector3(0, 180, 0), .1f));
        pyramidSequence.Append(camel.transform.DOMoveX(firstPosition.x, camelTime));
        pyramidSequence.Append(camel.transform.DORotate(new Vector3(0, 180, 0), .1f));
        pyramidSequence.SetLoops(-1);
    }

    public void ShowPyramidStage()
    {
        // Only firstPosition is set here, as the camel's home x.
        firstPosition = camel.transform.position;
        pyramid.SetActive(true);
        camel.SetActive(true);
    }

    public void HidePyramidStage()
    {
        pyramid.SetActive(false);
        camel.SetActive(false);
    }

    public GameObject spider;
    public GameObject cobweb;
    Sequence spiderSequence;

    Sequence cobwebSequence;
    public void StartCobwebSpiderTweens()
    {
        cobwebSequence = DOTween.Sequence();
        // After 1 s, the web lowers to 57% of its start height, for example from y=5 to 2.85. This
        // sequence does not loop, so it plays once per start, and it is kept after it completes so
        // that RestartStageTweens can replay it.
        cobwebSequence.Append(cobweb.transform.DOMoveY(firstPosition.y * .57f, cobwebTime).SetDelay(1));
        cobwebSequence.SetAutoKill(false);
        spiderSequence = DOTween.Sequence();
        // The spider drops to a third of its start height with a bouncing landing, hangs for
        // spiderTime, then climbs back with a bouncing ease. For a start y of 6 it drops to 2. The
        // whole sequence starts after a delay of cobwebTime.
        spiderSequence.Append(spider.transform.DOMoveY(secondPosition.y / 3, spiderTime).SetEase(Ease.OutBounce));
        spiderSequence.Append(spider.transform.DOMoveY(secondPosition.y, spiderTime).SetDelay(spiderTime).SetEase(Ease.InBounce));
        spiderSequence.SetDelay(cobwebTime);
        spiderSequence.SetLoops(-1);
    }
    public void ShowSpiderStage()
    {
        // These become the reference heights for the scaled targets in StartCobwebSpiderTweens.
        firstPosition = cobweb.transform.position;
        secondPosition = spider.transform.position;
        spider.SetActive(true);
        cobweb.SetActive(true);
    }
    public void HideSpiderStage()
    {
        spider.SetActive(false);
        cobweb.SetActive(false);
    }
    #endregion

    #region Transylvania
    public GameObject castle;
    public ParticleSystem batCloudParticle;
    public void BurstBatCloud()
    {
        // Each call creates and plays a new copy of the prefab. This method keeps no reference to
        // it.
        ParticleSystem particle = Instantiate(batCloudParticle);
        particle.Play();
    }
    public void ShowCastle()
    {
        castle.SetActive(true);
    }
    public void HideCastle()
    {
        castle.SetActive(false);
    }
    #endregion

    #region JapenLand
    public ParticleSystem flowerParticle;
    public GameObject japEnv;
    public void BurstFlowers()
    {
        // Works like BurstBatCloud, using the flower prefab.
        ParticleSystem particle = Instantiate(flowerParticle);
        particle.Play();
    }
    public void ShowJapEnv()
    {
        japEnv.SetActive(true);
    }
    public void HideJapEnv()
    {
        japEnv.SetActive(false);
    }
    #endregion

    #region IceLand
    public GameObject iceLand;
    /// <summary>
    /// Does nothing, so index 11 shows its scenery without animation.
    /// </summary>
    public void EmptyStage()
    {
    }
    public void ShowIceLand()
    {
        iceLand.SetActive(true);
    }
    public void HideIceLand()
    {
        iceLand.SetActive(false);
    }
    #endregion

    #region Future
    public GameObject futureCircle;
    Sequence futureSequence;
    public ParticleSystem futureCircleParticle;
    public void StartFutureCircle()
    {
        // The particle copy is created and played the same way as in BurstBatCloud.
        ParticleSystem particle = Instantiate(futureCircleParticle);
        particle.Play();
        futureSequence = DOTween.Sequence();
        // FastBeyond360 makes the 360 target count as a full turn, not as no rotation. The result
        // is one linear revolution every 4 s, looping forever.
        futureSequence.Append(futureCircle.transform.DORotate(new Vector3(0, 0, 360), 4f, RotateMode.FastBeyond360).SetEase(Ease.Linear));
        futureSequence.SetLoops(-1);       
    }
    public void ShowFutureCircle()
    {
        futureCircle.SetActive(true);
    }
    public void HideFutureCircle()
    {
        futureCircle.SetActive(false);
    }
    #endregion

    #region China2
    public GameObject framer;
    public GameObject moulan;
    public GameObject moulanWheel;
    Sequence framerSequence;

    public void StartMoulanWheel()
    {
        framerSequence = DOTween.Sequence();
        // One linear revolution of the wheel every 8 s, looping forever. RestartStageTweens
        // replays it as framerSequence.
        framerSequence.Append(moulanWheel.transform.DORotate(new Vector3(0, 0, 360), 8f, RotateMode.FastBeyond360).SetEase(Ease.Linear));
        framerSequence.SetLoops(-1);
    }
    public void ShowMoulan()
    {
        framer.SetActive(true);
        moulan.SetActive(true);
        moulanWheel.SetActive(true);
    }
    public void HideMoulan()
    {
        framer.SetActive(false);
        moulan.SetActive(false);
        moulanWheel.SetActive(false);
    }
    public GameObject temple;
    public GameObject eagle;
    #endregion

    #region Bird Temple
    /// <summary>
    /// Does nothing, so the temple stage for index 14 shows without tweens.
    /// </summary>
    public void EmptyStage2()
    {

    }
    public void ShowTemple()
    {
        // The eagle is shown and hidden together with the temple but is not animated here.
        temple.SetActive(true);
        eagle.SetActive(true);
    }
    public void HideTemple()
    {
        temple.SetActive(false);
        eagle.SetActive(false);
    }
    #endregion

}
