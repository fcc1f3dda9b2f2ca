/*
 * Keeps up to two characters on screen, each entering at x = ±12 at the height of a random spawn
 * point, with a look that no present character uses. NextCharacter hands control back to
 * SplashManager.ShowPanel once shootedCharacters reaches maxShootsPerMatch, and otherwise starts
 * the Spawn coroutine. CharacterAI instances raise the hit count and take themselves out of
 * CharactersOnScene and UsedIndexes, and the spawner reads those lists when choosing free looks.
 */
using System.Collections;
using System.Collections.Generic;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;

public class CharacterSpawner : MonoBehaviour
{
    public bool CanSpawn = true;
    public ObjectSequence CharacterSequence;
    public SplashManager mainScript;
    public Transform[] SpawnPositions;
    private Randomizer posRandom;
    private Randomizer characterRandom;
    [ReadOnly] public int shootedCharacters;
    public int maxShootsPerMatch;

    [ReadOnly] public List<CharacterAI> CharactersOnScene = new List<CharacterAI>();
    [ReadOnly] public List<int> UsedIndexes = new List<int>();

    // Start is called before the first frame update
    void Start()
    {
        characterRandom = new Randomizer(CharacterSequence.children, true);
    }

    public void NextCharacter()
    {
        if (shootedCharacters >= maxShootsPerMatch)
        {
            shootedCharacters = 0;
            mainScript.ShowPanel();
        }
        else
        {
            if (CanSpawn) StartCoroutine(Spawn());
        }
    }

    IEnumerator Spawn()
    {
        // After each spawn the loop waits 3 to 6 seconds, so a second character follows the first
        // after that delay rather than at once.
        while (CharactersOnScene.Count < 2)
        {
            if (CanSpawn)
            {
                posRandom = new Randomizer(SpawnPositions);
                var nextTime = Random.Range(3f, 6f);
                // The side sets both start x and facing: a character starting at +12 is turned
                // 180°, so its rightward walk heads left across the screen.
                var side = Random.Range(0, 2) == 0 ? 12f : -12f;

                Vector3 pos = new Vector3(side,
                    SpawnPositions[posRandom.getRandom()].position.y, 0);

                var character = Instantiate(CharacterSequence, pos, Quaternion.identity);

                // Draws again until getLastBlock gives a look that is not in UsedIndexes, so the
                // sequence needs more looks than characters on screen.
                do
                {
                    characterRandom.getRandom();
                } while (UsedIndexes.Contains(characterRandom.randomRule.getLastBlock()));

                UsedIndexes.Add(
                          characterRandom.randomRule.getLastBlock());
                character.setCurrentChildIndex(
                    characterRandom.randomRule.getLastBlock());

                var currCharacter =
                    character.CurrentChild.GetComponent<ObjectSequence>();

                // Every new character starts on child 2 of its look; CharacterAI switches it to
                // child 1 when a bullet hits it.
                currCharacter.setCurrentChildIndex(2);
                character.transform.rotation = Quaternion.Euler(0f,side==12f?180f:0f,0f);

                var charAi = character.GetComponent<CharacterAI>();
                CharactersOnScene.Add(charAi);
                SetCharacterCaracteristics(character, currCharacter);

                yield return new WaitForSeconds(nextTime);
            }
        }
    }

    void SetCharacterCaracteristics(ObjectSequence character, ObjectSequence currCharacter)
    {
        int sort = 0;
        // Reads the spawn point drawn in Spawn, so it must run right after that draw. Point 1
        // gives 0.7 scale and sorting order 2, point 2 gives 0.5 and order 0, and any other point
        // gives full size and order 4, so smaller characters are drawn behind larger ones.
        int position = posRandom.randomRule.getLastBlock();
        switch (position)
        {
            case 1:
                sort = 2;
                character.transform.localScale = new Vector3(.7f, .7f, .7f);
                break;
            case 2:
                sort = 0;
                character.transform.localScale = new Vector3(.5f, .5f, .5f);
                break;
            default:
                sort = 4;
                character.transform.localScale = Vector3.one;
                break;
        }

        for (int i = 0; i < currCharacter.transform.childCount; i++)
        {
            currCharacter.transform.GetChild(i).GetComponent<SpriteRenderer>().sortingOrder = sort;
        }
    }
}
