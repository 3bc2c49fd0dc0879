/*
 * Handles mouse clicks on cards in a number-sum game. Each card's tag is read as an integer, and
 * up to three clicked cards are held in the card1–card3 slots, grayed and marked through their
 * DownEngine isChecked flag. A set whose tags add to 12, or that contains a 0 tag, starts a
 * coroutine that sets the cards moving, plays a sound and destroys them; a set that cannot reach
 * 12 is released back to white. After each cleared set checkIfWin checks the object named
 * SpawnEngine, and once it has no children left it shows the level-up and go texts and reloads the
 * current scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClickEngine : MonoBehaviour
{
    /// <summary>
    /// Selection slots are filled in order; a slot counts as free when it is empty or when its card
    /// has been destroyed, since Unity's equality test treats destroyed objects as null.
    /// </summary>
    public GameObject card1;
    public GameObject card2;
    public GameObject card3;
    public float verticalSpeed;
    public GameObject levelUpText;
    public GameObject goText;
    public AudioClip impact;
    public AudioClip good;
    /// <summary>
    /// Taken from the same GameObject in Start; Update plays the click sound on it for every press,
    /// hit or miss.
    /// </summary>
    private AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            // A zero-length ray at the cursor's world point returns the 2D collider under the
            // pointer, if any.
            RaycastHit2D hitInfo = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            audioSource.PlayOneShot(impact, 0.7F);
            if(hitInfo.collider != null)
            {
                
                // Only unselected cards are added to a slot; clicking a card that is already
                // selected goes to the deselect branch below.
                if(hitInfo.collider.gameObject.GetComponent<DownEngine>().isChecked == false)
                {
                    if(card1 == null)
                    {
                        hitInfo.collider.gameObject.GetComponent<DownEngine>().isChecked = true;
                        card1 = hitInfo.collider.gameObject;
                        hitInfo.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.gray;

                    }
                    else if(card2 == null)
                    {
                        hitInfo.collider.gameObject.GetComponent<DownEngine>().isChecked = true;
                        card2 = hitInfo.collider.gameObject;
                        hitInfo.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.gray;

                        // Two-card rule: tags 5 and 7 give 12 and clear; 8 and 6 give 14 and both
                        // are released; 5 and 4 give 9, so both stay selected and wait for a third
                        // card.
                        if(int.Parse(card1.tag) + int.Parse(card2.tag) == 12 )
                        {
                            StartCoroutine(move2cards());
                        }
                        else if(int.Parse(card1.tag) == 0 || int.Parse(card2.tag) == 0)
                        {
                            StartCoroutine(move2cards());
                        }
                        else if(int.Parse(card1.tag) + int.Parse(card2.tag) > 12)
                        {
                            card1.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                            card2.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                            card1.gameObject.GetComponent<DownEngine>().isChecked = false;
                            card2.gameObject.GetComponent<DownEngine>().isChecked = false;
                            card1 = null;
                            card2 = null;
                        }
                    }
                    else if(card3 == null)
                    {
                        hitInfo.collider.gameObject.GetComponent<DownEngine>().isChecked = true;
                        card3 = hitInfo.collider.gameObject;
                        hitInfo.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.gray;

                        // The third card completes the set: after 5 and 4, a 3 gives 12 and clears
                        // all three, while a 2 gives 11 and releases all three.
                        if(int.Parse(card1.tag) + int.Parse(card2.tag) + int.Parse(card3.tag) == 12)
                        {
                            StartCoroutine(move3cards());
                        }
                        else if(int.Parse(card1.tag) == 0 || int.Parse(card2.tag) == 0 || int.Parse(card3.tag) == 0)
                        {
                            StartCoroutine(move3cards());
                        }else{
                            card1.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                            card2.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                            card3.gameObject.GetComponent<SpriteRenderer>().color = Color.white;
                            card1.gameObject.GetComponent<DownEngine>().isChecked = false;
                            card2.gameObject.GetComponent<DownEngine>().isChecked = false;
                            card3.gameObject.GetComponent<DownEngine>().isChecked = false;
                            card1 = null;
                            card2 = null;
                            card3 = null;
                        }
                        
                    }
                    
                }
                else
                {
                    // Deselecting keeps the other selected cards held, the second moving up to the first slot.
                    if(hitInfo.collider.gameObject == card1)
                    {
                        card1 = card2;
                        card2 = null;
                    }
                    else if(hitInfo.collider.gameObject == card2)
                    {
                        card2 = null;
                    }
                    else if(hitInfo.collider.gameObject == card3)
                    {
                        card3 = null;
                    }
                    hitInfo.collider.gameObject.GetComponent<DownEngine>().isChecked = false;
                    hitInfo.collider.gameObject.GetComponent<SpriteRenderer>().color = Color.white;

                }
                
            }
        }
        
    }



    /// <summary>
    /// Sets canMove so each card's DownEngine moves it, waits 0.6 s, destroys the pair, then waits
    /// 0.8 s more before checking for a cleared board.
    /// </summary>
    IEnumerator move2cards()
    {
        // The slots may hold other cards once the wait is over.
        GameObject first = card1;
        GameObject second = card2;
        card1.gameObject.GetComponent<DownEngine>().canMove = true;
        card2.gameObject.GetComponent<DownEngine>().canMove = true;
        audioSource.PlayOneShot(good, 0.7F);
        yield return new WaitForSeconds(0.6F);
        Destroy(first);
        Destroy(second);
        yield return new WaitForSeconds(0.8F);
        checkIfWin();
    }

    /// <summary>
    /// Same sequence as move2cards, for a set of three.
    /// </summary>
    IEnumerator move3cards()
    {
        GameObject first = card1;
        GameObject second = card2;
        GameObject third = card3;
        card1.gameObject.GetComponent<DownEngine>().canMove = true;
        card2.gameObject.GetComponent<DownEngine>().canMove = true;
        card3.gameObject.GetComponent<DownEngine>().canMove = true;
        audioSource.PlayOneShot(good, 0.7F);
        yield return new WaitForSeconds(0.6F);
        Destroy(first);
        Destroy(second);
        Destroy(third);
        yield return new WaitForSeconds(0.8F);
        checkIfWin();
    }

    void checkIfWin()
    {
        // The level is cleared when the object named SpawnEngine, the parent of the spawned cards,
        // has no children left.
        if(GameObject.Find("SpawnEngine").transform.childCount == 0)
        {
            StartCoroutine(levelUp());
        }
    }

    /// <summary>
    /// Shows the level-up text for 2 s and the go text for 2 s, then waits 1 s more before
    /// reloading, 5 s in total.
    /// </summary>
    IEnumerator levelUp()
    {
        levelUpText.SetActive(true);
        yield return new WaitForSeconds(2);
        levelUpText.SetActive(false);
        goText.SetActive(true);
        yield return new WaitForSeconds(2);
        goText.SetActive(false);
        yield return new WaitForSeconds(1);
        restartButton();
    }

    public void restartButton()
    {
        // Reloads the active scene by name, which resets every object in it.
        UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }
}
