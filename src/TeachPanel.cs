/*
 * Plays tutorial prompts: each ShowNN method starts a coroutine that activates one lesson object.
 * Lessons 01, 02, 04 and 05 are hidden again after 0.7 seconds. Lessons 00, 03, 06 and 07 stay
 * visible and play their button tweens forward after waits of 2, 2.5, 1.5 and 2 seconds.
 */
using UnityEngine;
using System.Collections;

public class TeachPanel : MonoBehaviour
{
    public GameObject lesson00;
    public GameObject lesson01;
    public GameObject lesson02;
    public GameObject lesson03;
    public GameObject lesson04;
    public GameObject lesson05;
    public GameObject lesson06;
    public GameObject lesson07;


    public UIButtonTween[] tween00;
    public UIButtonTween[] tween03;
    public UIButtonTween[] tween06;
    public UIButtonTween tween07;

    void Show00() {
        StartCoroutine(ExecuteShow00());
    }

    /// <summary>
    /// Each tween is set to Forward before Play, so all tweens in the array run forward together
    /// after the 2 second wait.
    /// </summary>
    IEnumerator ExecuteShow00() {
        lesson00.SetActiveRecursively(true);
        yield return new WaitForSeconds(2);
        foreach (UIButtonTween ut in tween00) {
            ut.playDirection = AnimationOrTween.Direction.Forward;
            ut.Play(true);
        }
    }

    void Show01() {
        StartCoroutine(ExecuteShow01());
    }

    /// <summary>
    /// Lesson 01 is hidden after 0.7 seconds. WaitForSeconds counts scaled time, so a time scale of
    /// zero keeps it visible.
    /// </summary>
    IEnumerator ExecuteShow01() {
        lesson01.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.7f);
        lesson01.SetActiveRecursively(false);
    }

    void Show02() {
        StartCoroutine(ExecuteShow02());
    }

    IEnumerator ExecuteShow02() {
        lesson02.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.7f);
        lesson02.SetActiveRecursively(false);
    }

    void Show03() {
        StartCoroutine(ExecuteShow03());

    }

    IEnumerator ExecuteShow03() {
        lesson03.SetActiveRecursively(true);
        yield return new WaitForSeconds(2.5f);
        // Every tween in tween03 is started the same way, 2.5 seconds after lesson03 appears.
        foreach (UIButtonTween ut in tween03) {
            ut.playDirection = AnimationOrTween.Direction.Forward;
            ut.Play(true);
        }
    }

    void Show04() {
        StartCoroutine(ExecuteShow04());
    }

    IEnumerator ExecuteShow04() {
        lesson04.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.7f);
        lesson04.SetActiveRecursively(false);
    }

    void Show05() {
        StartCoroutine(ExecuteShow05());
    }

    IEnumerator ExecuteShow05() {
        lesson05.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.7f);
        lesson05.SetActiveRecursively(false);
    }

    void Show06() {
        StartCoroutine(ExecuteShow06());
    }

    IEnumerator ExecuteShow06() {
        lesson06.SetActiveRecursively(true);
        yield return new WaitForSeconds(1.5f);
        // Lesson 06 uses the shortest wait of the tween lessons, 1.5 seconds.
        foreach (UIButtonTween ut in tween06) {
            ut.playDirection = AnimationOrTween.Direction.Forward;
            ut.Play(true);
        }
    }

    void Show07() {
        StartCoroutine(ExecuteShow07());
    }

    /// <summary>
    /// Lesson 07 drives a single tween rather than an array.
    /// </summary>
    IEnumerator ExecuteShow07() {
        lesson07.SetActiveRecursively(true);
        yield return new WaitForSeconds(2);
        tween07.playDirection = AnimationOrTween.Direction.Forward;
        tween07.Play(true);
    }

    
}
