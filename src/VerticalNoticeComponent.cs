/*
 * Shows on-screen text notices one after another as sliding, fading copies of a prefab. Add
 * instantiates each copy at once, parks it, and enqueues it alongside its Notice. FixedUpdate
 * later dequeues the pair, starts its tweens through StartSlide, and waits before starting the
 * next. The two queues are filled and drained together, so their orders must stay matched. Add
 * needs an instance registered by Awake and a Prefab whose first child has a TextMeshProUGUI.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public enum Position
{
    Left,
    Center,
    Right
}

public class Notice
{
    public Position Position;
    public bool SlidesUp;
    public string Text;
    /// <summary>
    /// AliveTimer is the seconds from slide start until the fade begins; FadeTimer is the fade's
    /// length.
    /// </summary>
    public float AliveTimer = 1.5f;
    public float FadeTimer = 1.5f;

    public static Notice Default(string text)
    {
        return new Notice() { Position = Position.Left, SlidesUp = true, Text = text };
    }
}

public class VerticalNoticeComponent : MonoBehaviour
{
    Queue<Notice> notices = new Queue<Notice>();
    Queue<GameObject> copies = new Queue<GameObject>();
    private static VerticalNoticeComponent instance;

    public static VerticalNoticeComponent Instance { get { return instance; } }

    public GameObject Prefab;
    private float waitTime;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
    }

    public static void Add(Notice notice)
    {

        GameObject newCopy = Instantiate(instance.Prefab, instance.transform);
        newCopy.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = notice.Text;
        // Parks the copy off to the side until its turn; StartSlide replaces this position.
        newCopy.transform.position = new Vector3(-500, 1f, 1f);

        instance.notices.Enqueue(notice);
        instance.copies.Enqueue(newCopy);
    }

    private void StartSlide(GameObject copy, Notice notice)
    {
        RectTransform rect = copy.GetComponent<RectTransform>();
        rect.anchoredPosition3D = GetStartingPosition(notice.Position, notice.SlidesUp, rect.rect);
        CanvasGroup group = copy.GetComponent<CanvasGroup>();

        // The 3-second duration and the 720 or 360 targets are repeated in FixedUpdate's wait
        // calculation, so both places must change together.
        LeanTween.moveLocalY(copy, notice.SlidesUp ? 720 : 360, 3);

        // With the default timers the fade starts at 1.5 s and the copy is destroyed at 3 s, so
        // cancel stops any tween still running on it.
        LeanTween.delayedCall(notice.AliveTimer, () =>
        {
            LeanTween.alphaCanvas(group, 0f, notice.FadeTimer).setOnComplete(() =>
            {
                LeanTween.cancel(copy);
                Destroy(copy);
            });
        });
    }

    private Vector3 GetStartingPosition(Position position, bool slidesUp, Rect rect)
    {
        Vector3 newVector = Vector3.one;
        switch (position)
        {
            case Position.Left:
                newVector.x = 50;
                break;
            case Position.Center:
                // Centers the copy on x 960, so a width of 400 starts at 760.
                newVector.x = 960 - rect.width / 2;
                break;
            case Position.Right:
                // Aligns the right edge to 1030, so a width of 400 starts at 630.
                newVector.x = 1030 - rect.width;
                break;
        }

        if (slidesUp)
        {
            newVector.y = -720;
        }
        else
        {
            newVector.y = -360;
        }

        return newVector;
    }

    // Every frame, we count down until zero, if zero we dequeue and player the queued animation.
    // After calculating how long that animation is going to take, we set our wait time to that value.
    // Repeat until done.
    private void FixedUpdate()
    {
        // With no copies left under this object, the countdown pauses.
        if (transform.childCount == 0)
        {
            return;
        }

        if (waitTime <= 0 && notices.Count > 0)
        {
            Notice notice = notices.Dequeue();
            GameObject copy = copies.Dequeue();

            StartSlide(copy, notice);

            RectTransform rectTrans = copy.GetComponent<RectTransform>();
            float size = rectTrans.rect.height;

            float end = notice.SlidesUp ? 720 : 360;
            float moveTime = 3;
            float pos = rectTrans.transform.localPosition.y;

            // For example, starting at local y -720 and ending at 720 gives 1440 / 3 = 480 units
            // per second. A height of 120 then waits 0.25 s, the time it takes a copy to move its
            // own height.
            float speed = (end - pos) / moveTime;

            float animationDuration = size / speed;

            waitTime = animationDuration;
        }
        else
        {
            // This also runs while the queue is empty, so waitTime keeps falling and the next
            // notice starts on its first frame.
            waitTime -= Time.fixedDeltaTime;
        }

    }
}
