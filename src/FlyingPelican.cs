/*
 * Runs a flying stage where the player steers the pelican while Fulger follows its height each
 * frame. Hitting an obstacle plays an error sound, disables that obstacle's collider and shifts
 * Fulger along x by moveIndex. Touching an object tagged thunder costs a life and hides Fulger.
 * When the thunder particle effect finishes, DoReset restores Fulger, and canCollide ignores every
 * hit until then. EndGame flies the pelican into finalTower and ends with die(1), while losing the
 * last life ends with die(0).
 */
using UnityEngine;
using EduUtils.Characters;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.Interface;
using EduUtils.GameUtil;

public class FlyingPelican : MainGameScript {

    #region public params 
    public AudioClip BadFX;

    public LifeHUD lifeHud;

    public Transform Fulger;

    public Transform finalTower;

    public ParticleSystemCleaner poofFX;
    public ParticleSystemCleaner thunder;


    #endregion 

    #region privates
    Animator anim;
    public ArrowKeyMover pelican;
    Vector3 fulgerInitPosition;
    public float moveIndex;
    bool canCollide = true;

    SoundManager sManager;

    SoundClip badFXClip;


    #endregion


    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        badFXClip = sManager.addSound(BadFX, SoundTypes.SFX);
        pelican.gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += PelicanHitEvent;
        anim = pelican.gameObject.GetComponent<Animator>();
        fulgerInitPosition = Fulger.position;
    }

    void Update()
    {
        // Only y is copied, so Fulger keeps its own x, which the obstacle hits change.
        Fulger.position = new Vector3(Fulger.position.x, pelican.transform.position.y);

    }

 
    void PelicanHitEvent(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.tag == "obstacle" && canCollide)
        {
            Debug.Log("Hit...");
            MakeBadSound();
            // Disabling the collider stops the same obstacle from counting again.
            other.GetComponent<PolygonCollider2D>().enabled = false;
            Vector3 moveTo = new Vector3(Fulger.position.x + moveIndex, Fulger.position.y);
            Fulger.transform.DOMove(moveTo, 0.5f);
            ParticleSystemCleaner poofCloud=Instantiate(poofFX,pelican.transform.position,Quaternion.identity);
            poofCloud.transform.parent = other.transform;
            


        }

        if (other.tag == "thunder" && canCollide)
        {
            if(lifeHud.decreaseLifes()<=0)
            {
                pelican.canMove = false;
                // Stops tweens still running, such as Fulger's shift, before die(0).
                DOTween.KillAll();
                Debug.Log("END GAME BAD!");
                die(0);
                return;
            }

            MakeBadSound();
            canCollide = false;
            anim.Play("bad_pelican");
            pelican.canMove = false;
            Fulger.gameObject.SetActive(false);
            // Recovery ends when this particle system reports done and calls DoReset.
            Instantiate(thunder, pelican.transform.position, Quaternion.identity).ParticleSystemDone += DoReset;
        }

    }

    void MakeBadSound()
    {
        if (!sManager.IsPlaying(badFXClip))
        {
            sManager.Play(badFXClip);
        }
    }
    void DoReset(ParticleSystemEvent target)
    {
            anim.Play("flying_pelican");
            pelican.canMove = true;
            Fulger.gameObject.SetActive(true);
            Fulger.position = fulgerInitPosition;
            canCollide = true;
        
    }

    public void EndGame()
    {
        pelican.GetComponent<BoxCollider2D>().enabled = false;
        Fulger.gameObject.SetActive(false);
        pelican.transform.DOScale(0, 1.9f);
        // The scale takes 1.9 s and the move 2 s, so the pelican has shrunk to zero just before
        // DoEnd fires.
        pelican.transform.DOMove(finalTower.position, 2).OnComplete(DoEnd);
        pelican.canMove = false;
    }

    void DoEnd()
    {
        Debug.Log("END GAME GOOD!");
        die(1);
    }


}
