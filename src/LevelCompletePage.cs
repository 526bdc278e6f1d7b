/*
 * Animates the level-complete screen each time it is enabled. OnEnable shrinks every
 * PlayerPositions and RightSideButtons entry to zero scale so nothing shows before its turn. A
 * coroutine then grows the position entries one by one, 0.15 s apart, waits a further second, and
 * slides each right-side button in from local x = 1000 in turn. Because this runs on every enable,
 * re-enabling the page replays the whole sequence.
 */
using System.Collections;
using UnityEngine;


public class LevelCompletePage : MonoBehaviour
{

    #region Serializable Fields

    [SerializeField]
    private GameObject[] PlayerPositions;

    [SerializeField]
    private GameObject[] RightSideButtons;






    #endregion


    #region MonoBehaviour Callbacks

    void OnEnable()
    {
        if (PlayerPositions.Length > 0)
        {
            for (int i = 0; i < PlayerPositions.Length; i++)
            {
                PlayerPositions[i].gameObject.transform.localScale = Vector3.zero;
            }
        }

        for (int i = 0; i < RightSideButtons.Length; i++)
        {
            RightSideButtons[i].gameObject.transform.localScale = Vector3.zero;
        }

        StartCoroutine(AnimateButtons());
    }

    #endregion

    #region IEnumerator

    IEnumerator AnimateButtons()
    {
        // With no position entries, the one-second pause is skipped and the buttons start sliding
        // at once.
        if (PlayerPositions.Length > 0)
        {
            for (int i = 0; i < PlayerPositions.Length; i++)
            {
                iTween.ScaleTo(PlayerPositions[i], iTween.Hash("scale", Vector3.one, "time", 0.75f, "easeType", iTween.EaseType.easeOutBack, "islocal", true));
                yield return new WaitForSeconds(0.15f);
            }

            yield return new WaitForSeconds(1.0f);
        }

        for (int i = 0; i < RightSideButtons.Length; i++)
        {
            // Scale is restored at once because here the slide, not a scale tween, reveals the
            // button.
            RightSideButtons[i].gameObject.transform.localScale = Vector3.one;
            iTween.MoveFrom(RightSideButtons[i], iTween.Hash("x", 1000, "time", 1.0f, "easeType", iTween.EaseType.easeOutBack, "islocal", true));
            yield return new WaitForSeconds(0.15f);
        }
    }

    #endregion




}
