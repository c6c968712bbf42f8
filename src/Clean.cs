/*
 * Runs a rub-to-clean minigame. On start it removes itself and hides the flies if the shared dirty
 * flag is off; otherwise it clears that flag. While cleaning is toggled on and the pointer moves
 * over the object, each frame fades the dirt image, plays a sound and counts down a timer that
 * spawns bubbles and sometimes coins. Once the dirt is fully transparent and a frame takes the
 * finishing branch, it hides the flies and soap, saves the coins and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;


public class Clean : MonoBehaviour {


    private AudioSource AS;

    [SerializeField]
    private Image dirty;

    float dirtyAlpha;

    public bool cleaning;

    bool isOver;
    bool moving;

    float bubbleTimer = 0.02f;

    [SerializeField]
    private GameObject Soap;

    [SerializeField]
    private GameObject Fly1;

    [SerializeField]
    private GameObject Fly2;

    [SerializeField]
    private GameObject Fly3;

    [SerializeField]
    private Vector3 curPos;

    [SerializeField]
    private GameObject BubblePrefab;

    [SerializeField]
    private GameObject CoinDropPrefab;

    [SerializeField]
    private Transform BubbleContent;


    [SerializeField]
    private Color currentlySoapingColor;

    [SerializeField]
    private Image SoapIcon;


    // Start is called before the first frame update
    void Start() {
        AS = GetComponent<AudioSource>();
        // The flag is cleared on entry, so a later load of this scene starts clean unless other
        // code sets it again.
        if (!MainControllerHelper.dirty) {
            Fly1.SetActive(false);
            Fly2.SetActive(false);
            Fly3.SetActive(false);
            SoapIcon.color = currentlySoapingColor;


            Destroy(gameObject); 
        }
        else {
            if (MainControllerHelper.dirty) {
                MainControllerHelper.dirty = false;
            }
        }       
    }

    // Update is called once per frame
    void Update()
    {
        // Movement counts only when the pointer changed since the last frame, so holding still
        // over the dirt pauses cleaning.
        if (curPos != Input.mousePosition) {
            moving = true;
            curPos = Input.mousePosition;
        } else {
            moving = false;
        }

        // The check runs before this frame's decrement, so a spawn happens the frame after the
        // timer crosses zero.
        if (bubbleTimer <= 0) {
            SpawnBubble();
            bubbleTimer = 0.25f;
        }

        // The finishing branch is taken whenever this condition fails, but it only acts once alpha
        // is zero or below.
        if (cleaning && dirty.color.a > 0) {
            if (isOver && moving) {
                PlaySoundEffect();
                bubbleTimer -= Time.deltaTime;
                dirtyAlpha = dirty.color.a;
                // At 0.25 per second, dirt starting at alpha 1 needs four seconds of active
                // rubbing.
                dirtyAlpha -= 0.25f * Time.deltaTime;
                dirty.color = new Color(1, 1, 1, dirtyAlpha);
            } else {
                StopSoundEffect();
            }
        } else {

            if (dirty.color.a <= 0) {
                Fly1.SetActive(false);
                Fly2.SetActive(false);
                Fly3.SetActive(false);
                Soap.SetActive(false);
                MainControllerHelper.Save_Coin_Score();

                Destroy(gameObject);
            }
        }
        // The soap icon tint tracks the toggle only while dirt remains.
        if (dirty.color.a > 0) {
            if (!cleaning) {
                SoapIcon.color = new Color(1, 1, 1, 1);
            }
            else {
                SoapIcon.color = currentlySoapingColor;
            }
        }
    }

    void SpawnBubble() {
        // Integer overload with an exclusive upper bound: x offset is -1 to 2 and y offset is -1
        // to 1.
        float xMove = Random.Range(-1, 3);
        float yMove = Random.Range(-1, 2);
        Instantiate(BubblePrefab, new Vector3(transform.position.x + xMove, transform.position.y + yMove, 0), Quaternion.identity, BubbleContent);
        // Gives 1 to 9, so 5 of 9 bubbles also drop a coin.
        if (Random.Range(1, 10) > 4) {
            Instantiate(CoinDropPrefab, new Vector3(transform.position.x + xMove, transform.position.y + yMove, 0), Quaternion.identity, BubbleContent);
            MainControllerHelper.coins++;
        }
    }

    private void OnMouseOver() {
        isOver = true;
    }

    private void OnMouseExit() {
        isOver = false;
    }

    public void StartClean() {
        cleaning = !cleaning;
        if (cleaning) {
            Soap.SetActive(true);
            SoapIcon.color = currentlySoapingColor;
        }
        else {
            Soap.SetActive(false);
            // Coins earned so far are saved whenever cleaning is switched off.
            MainControllerHelper.Save_Coin_Score();
        }       
    }

    private void PlaySoundEffect() {
        AS.volume = MainControllerHelper.soundEffectVolume;
        if (!AS.isPlaying) {
            AS.Play();
        }
    }
    private void StopSoundEffect() {
        if (AS.isPlaying) {
            AS.Stop();
        }
    }
}
