/*
 * Drives one spawned character: it walks along its local right axis, and a trigger on its nested
 * visible child decides what each contact does. A bullet contact disables that collider, switches
 * the nested sequence to child 1, adds a hit on the CharacterSpawner, plays the good sound and
 * schedules removal a second later. Any other contact may, at most once, make it jump onto that
 * object, vanish, and then reappear beside it after 3 to 6 seconds. Leaving the x range of ±13
 * calls DoNext, which frees the character's list entry and look on the spawner and asks it for the
 * next character.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;
using UnityEngine;

public class CharacterAI : MonoBehaviour
{
    public float speed;
    private float initialSpeed;

    private Transform currentChildTransform;
    public bool alreadyHid;
    public bool wasHit;

    private CharacterSpawner spawner;
    private SplashManager main;
    private Vector3 initialScale;
    // Start is called before the first frame update
    void Start()
    {
        spawner = GameObject.Find("SCRIPT").GetComponent<CharacterSpawner>();
        main= GameObject.Find("SCRIPT").GetComponent<SplashManager>();
        // The hooked child sits two ObjectSequence levels down, so Start depends on the spawner
        // having already set both child indexes right after instantiating.
        currentChildTransform = transform.GetComponent<ObjectSequence>().CurrentChild.GetComponent<ObjectSequence>().CurrentChild.transform;
        currentChildTransform.gameObject.GetOrAddComponent<ColliderEventSystem>().TriggerEntered +=
            TransformTriggerEnter;
        initialScale = transform.localScale;
        initialSpeed = speed;
    }

    // Update is called once per frame
    void Update()
    {
        // Translate works in local space, so the spawner's 180° y rotation turns the same call
        // into a walk to the left.
        if (!wasHit) transform.Translate(Vector3.right * speed * Time.deltaTime);

        if (transform.position.x > 13f || transform.position.x < -13f)
        {
            DoNext();
        }
    }

    private void TransformTriggerEnter(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.gameObject.tag == "bullet")
        {
            currentChildTransform.GetComponent<PolygonCollider2D>().enabled = false;
            transform.GetComponent<ObjectSequence>().CurrentChild.GetComponent<ObjectSequence>()
                .setCurrentChildIndex(1);
            other.transform.localScale = transform.localScale;
            spawner.shootedCharacters++;
            main.sManager.Play(main.goodFXClip);
            wasHit = true;
            Invoke("DoNext", 1f);
        }
        else
        {
            if(ShouldHide())DoHide(other.transform);
        }
    }

    private void DoHide(Transform other)
    {
        currentChildTransform.GetComponent<PolygonCollider2D>().enabled = false;
        currentChildTransform.GetComponent<Animator>().enabled = false;
        speed = 0f;
        var finalPos= new Vector3(other.transform.position.x, transform.position.y);
        // A jump with zero jumps moves it straight to the obstacle's x; shrinking to zero scale at
        // the end hides it.
        transform.DOJump(finalPos, 2f, 0, .5f).OnComplete(() =>
        {
            transform.localScale= Vector3.zero;
        });
        StartCoroutine(DoAppear(other.transform));
    }
    IEnumerator DoAppear(Transform obj)
    {
        yield return new WaitForSeconds(Random.Range(3,7));
        currentChildTransform.GetComponent<PolygonCollider2D>().enabled = true;
        // rotation.y is a quaternion component that is 0 for the unrotated, right-walking
        // character, so it reappears 1.5 units ahead on whichever side it walks toward.
        var finalPos= new Vector3(transform.rotation.y==0f? obj.transform.position.x+1.5f: obj.transform.position.x-1.5f, transform.position.y);

        transform.localScale = initialScale;
        transform.DOJump(finalPos, 2f, 0, .5f).OnComplete(() =>
        {
            currentChildTransform.GetComponent<Animator>().enabled = true;
            speed = initialSpeed;
        });
    }

    private bool ShouldHide()
    {
        if (alreadyHid) return false;
        // Each non-bullet contact hides with a 40% chance until one succeeds; after that,
        // alreadyHid stops any further hiding.
        var result = Random.Range(0f,1f) < .4f;
        alreadyHid = result;
        return result;
    }

    private void DoNext()
    {
        spawner.CharactersOnScene.Remove(this);
        // The top-level child index is the character's look, and removing it lets the spawner
        // choose that look again.
        spawner.UsedIndexes.Remove((int)GetComponent<ObjectSequence>().CurrentChildIndex);
        spawner.NextCharacter();
        Destroy(transform.gameObject);
    }
}
