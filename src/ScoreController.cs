/*
 * Scores a bike rider's tricks. Other components report flips, spins, grinds, manuals and holdable
 * tricks, and these add to a running trick score. The tricks are grouped into segments that
 * together form the current line. LateUpdate advances the hold and spin timers each frame and ends
 * the line once both wheels are down or the level is finished, waiting a frame so a late crash can
 * still cancel it. An ended line is banked into the level score times the trick multiplier, while
 * a crash throws it away. A per-id repeat count lowers the value of tricks done again, and
 * lastTrick decides where one segment ends and the next begins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoreController : MonoBehaviour
{
    private bikeState bikeState;
    private float trickTimer;
    private bool trickInProgress;
    private bool lineInProgress;
    private float spinTimer;
    private bool spinInProgress;
    private float currentTrickScore;
    private int currentTrickValue;
    private int currentLevelScore;
    private int previousHighScore;
    /// <summary>
    /// Set while ClearTrickScoreWithDelay is waiting, so any newly logged trick can stop it before
    /// it zeroes the display.
    /// </summary>
    private bool clearTrickScoreWithDelayRunning;
    private Trick lastTrick;
    private UIController uiController;
    private challengeController challengeController;
    private string levelNumber;
    private bool isTutorialLevel;
    /// <summary>
    /// currentSegment is the group being built; currentTrick holds the finished segments of the
    /// line, which are passed to the UI and the challenge checks.
    /// </summary>
    private TrickSegment currentSegment = new TrickSegment();
    private List<TrickSegment> currentTrick = new List<TrickSegment>();
    /// <summary>
    /// Counts uses per trick id for the repeat penalty; ids must be 0 to 49 or indexing throws, and
    /// only Reset clears it.
    /// </summary>
    private int[] trickRegister = new int[50];
    /// <summary>
    /// Points per second of spinning, added at EndSpin and shown live in LateUpdate.
    /// </summary>
    private float spinMultiplier = 3300f;
    private float trickMultiplier = 1f;

    private void Start()
    {
        bikeState = transform.GetComponent<bikeState>();
        uiController = GameObject.Find("UI Root").GetComponent<UIController>();
        challengeController = transform.GetComponent<challengeController>();
        levelNumber = GameManager.Instance.levelIdentifier;
        currentSegment.tricks = new List<Trick>();
        lastTrick = new Trick();
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a first play any positive score
        // counts as a new best.
        previousHighScore = PlayerPrefs.GetInt("Level" + levelNumber + "_highScore");
        // Tutorial levels skip achievement and challenge checks in EndCurrentLine.
        SetIsTutorialLevelBool();
    }

    private void SetIsTutorialLevelBool()
    {
        if (Application.loadedLevelName == "tutorial_1")
        {
            isTutorialLevel = true;
        }
        else if (Application.loadedLevelName == "tutorial_2")
        {
            isTutorialLevel = true;
        }
        else if (Application.loadedLevelName == "tutorial_3")
        {
            isTutorialLevel = true;
        }
        else if (Application.loadedLevelName == "tutorial_4")
        {
            isTutorialLevel = true;
        }
        else if (Application.loadedLevelName == "tutorial_5")
        {
            isTutorialLevel = true;
        }
        else
        {
            isTutorialLevel = false;
        }
    }

    /// <summary>
    /// Zeroes scores, timers, the multiplier and the repeat counts; lineInProgress and lastTrick
    /// are left as they are.
    /// </summary>
    public void Reset()
    {
        Array.Clear(trickRegister, 0, trickRegister.Length);
        trickTimer = 0f;
        trickInProgress = false;
        spinTimer = 0f;
        spinInProgress = false;
        currentTrickScore = 0f;
        currentLevelScore = 0;
        currentTrickValue = 0;
        trickMultiplier = 1f;
        uiController.SetTrickScore(0);
        uiController.SetLevelScore(0);
        uiController.setTrickMultiplier(1f);
        currentTrick.Clear();
        CreateNewSegment();
        clearTrickScoreWithDelayRunning = false;
    }

    public void TrickRegister(Trick trick)
    {
        trickRegister[trick.id]++;
    }

    /// <summary>
    /// Divisor of 1 plus a tenth per earlier use; a trick worth 600 used twice before gives 600 /
    /// 1.2 = 500.
    /// </summary>
    public float TrickPointReduction(Trick trick)
    {
        return 1f + trickRegister[trick.id] / 10f;
    }

    /// <summary>
    /// A new segment starts only if the previous trick was not an air trick and the current segment
    /// has content, so consecutive air tricks share one segment.
    /// </summary>
    public void logFlip(Trick trick)
    {
        if (currentSegment.isPopulated && lastTrick.trickType != TrickType.Air)
        {
            CreateNewSegment();
        }
        lastTrick = trick;
        AddToFlips(trick);
        currentTrickScore += trick.trickScore / TrickPointReduction(trick);
        uiController.SetTrickScore((int)currentTrickScore);
        TrickRegister(trick);
        if (clearTrickScoreWithDelayRunning)
        {
            // StopCoroutine by name works here because the coroutine is always started by name.
            StopCoroutine("ClearTrickScoreWithDelay");
        }
    }

    /// <summary>
    /// Empty segments are dropped rather than added to the line.
    /// </summary>
    private void CreateNewSegment()
    {
        if (currentSegment.isPopulated)
        {
            currentTrick.Add(currentSegment);
        }
        currentSegment = new TrickSegment();
        currentSegment.tricks = new List<Trick>();
    }

    public void SingleTrick(Trick trick)
    {
        if (lastTrick.trickType != TrickType.Air && currentSegment.isPopulated)
        {
            CreateNewSegment();
        }
        lastTrick = trick;
        AddToTrick(trick);
        currentTrickScore += trick.trickScore / TrickPointReduction(trick);
        uiController.SetTrickScore((int)currentTrickScore);
        TrickRegister(trick);
        if (clearTrickScoreWithDelayRunning)
        {
            StopCoroutine("ClearTrickScoreWithDelay");
        }
    }

    /// <summary>
    /// The reduced base value is kept in currentTrickValue and multiplied by hold time at
    /// EndHoldableTrick; base 100 held 1.5 s adds 100 up front and 150 at the end.
    /// </summary>
    public void StartHoldableTrick(Trick trick)
    {
        if (lastTrick.trickType != TrickType.Air && currentSegment.isPopulated)
        {
            CreateNewSegment();
        }
        lastTrick = trick;
        trickInProgress = true;
        AddToTrick(trick);
        currentTrickValue = (int)(trick.trickScore / TrickPointReduction(trick));
        currentTrickScore += (int)(trick.trickScore / TrickPointReduction(trick));
        TrickRegister(trick);
        if (clearTrickScoreWithDelayRunning)
        {
            StopCoroutine("ClearTrickScoreWithDelay");
        }
    }

    public void EndHoldableTrick()
    {
        currentTrickScore += currentTrickValue * trickTimer;
        trickInProgress = false;
        trickTimer = 0f;
    }

    /// <summary>
    /// Reverse boundary rule: a grind that follows an air trick starts a new segment. Only a tenth
    /// of trickScore is added now and no repeat reduction applies; a 200 grind held 3 s gives 20
    /// now and 600 at EndGrind.
    /// </summary>
    public void StartGrind(Trick trick)
    {
        if (lastTrick.trickType == TrickType.Air && currentSegment.isPopulated)
        {
            CreateNewSegment();
        }
        lastTrick = trick;
        trickInProgress = true;
        AddToTrick(trick);
        currentTrickValue = trick.trickScore;
        currentTrickScore += trick.trickScore / 10f;
        uiController.SetTrickScore((int)(currentTrickScore + currentTrickValue * trickTimer + spinTimer * spinMultiplier));
        TrickRegister(trick);
        if (clearTrickScoreWithDelayRunning)
        {
            StopCoroutine("ClearTrickScoreWithDelay");
        }
    }

    public void EndGrind()
    {
        currentTrickScore += currentTrickValue * trickTimer;
        trickInProgress = false;
        trickTimer = 0f;
    }

    public void StartManual(Trick trick)
    {
        if (lastTrick.trickType == TrickType.Air && currentSegment.isPopulated)
        {
            CreateNewSegment();
        }
        lastTrick = trick;
        trickInProgress = true;
        AddToTrick(trick);
        currentTrickValue = trick.trickScore;
        currentTrickScore += trick.trickScore / 10f;
        uiController.SetTrickScore((int)(currentTrickScore + currentTrickValue * trickTimer + spinTimer * spinMultiplier));
        TrickRegister(trick);
        if (clearTrickScoreWithDelayRunning)
        {
            StopCoroutine("ClearTrickScoreWithDelay");
        }
    }

    public void EndManual()
    {
        currentTrickScore += currentTrickValue * trickTimer;
        trickInProgress = false;
        trickTimer = 0f;
    }

    /// <summary>
    /// The full trickScore is added at once; the time part comes at EndSpin, so 0.5 s of spin adds
    /// 3300 × 0.5 = 1650.
    /// </summary>
    public void StartSpin(Trick trick)
    {
        if (lastTrick.trickType != TrickType.Air && currentSegment.isPopulated)
        {
            CreateNewSegment();
        }
        lastTrick = trick;
        spinInProgress = true;
        AddToSpins(trick);
        currentTrickScore += trick.trickScore;
        TrickRegister(trick);
        if (clearTrickScoreWithDelayRunning)
        {
            StopCoroutine("ClearTrickScoreWithDelay");
        }
    }

    public void EndSpin()
    {
        currentTrickScore += spinMultiplier * spinTimer;
        spinInProgress = false;
        spinTimer = 0f;
    }

    /// <summary>
    /// Swaps the last entry of the segment for the new trick; throws if the segment has no tricks.
    /// It adds score but does not touch the repeat count or the multiplier.
    /// </summary>
    public void ReplaceLoopableTrick(Trick trick)
    {
        currentSegment.tricks.RemoveAt(currentSegment.tricks.Count - 1);
        currentSegment.tricks.Add(trick);
        currentSegment.isPopulated = true;
        currentTrickValue = (int)(trick.trickScore / TrickPointReduction(trick));
        currentTrickScore += (int)(trick.trickScore / TrickPointReduction(trick));
        uiController.SetTrickScore((int)currentTrickScore);
        uiController.CreateCurrentTrickText(currentSegment, currentTrick);
    }

    /// <summary>
    /// The first trick of a line only brings the trick UI in; each later trick raises the
    /// multiplier by 0.2, so four tricks give 1.6.
    /// </summary>
    private void AddToTrick(Trick trick)
    {
        if (!lineInProgress)
        {
            uiController.TrickTweenIn();
            lineInProgress = true;
        }
        else
        {
            trickMultiplier += 0.2f;
            uiController.setTrickMultiplier(trickMultiplier);
        }
        currentSegment.tricks.Add(trick);
        currentSegment.isPopulated = true;
        uiController.CreateCurrentTrickText(currentSegment, currentTrick);
    }

    private void AddToSpins(Trick trick)
    {
        if (!lineInProgress)
        {
            uiController.TrickTweenIn();
            lineInProgress = true;
        }
        else
        {
            trickMultiplier += 0.2f;
            uiController.setTrickMultiplier(trickMultiplier);
        }
        currentSegment.numSpins++;
        currentSegment.isPopulated = true;
        uiController.CreateCurrentTrickText(currentSegment, currentTrick);
    }

    private void AddToFlips(Trick trick)
    {
        if (!lineInProgress)
        {
            uiController.TrickTweenIn();
            lineInProgress = true;
        }
        else
        {
            trickMultiplier += 0.2f;
            uiController.setTrickMultiplier(trickMultiplier);
        }
        // Only ids 2 and 3 are counted as back and front flips; other ids mark the segment
        // populated without a count.
        if (trick.id == 2)
        {
            currentSegment.numBackflips++;
        }
        else if (trick.id == 3)
        {
            currentSegment.numFrontflips++;
        }
        currentSegment.isPopulated = true;
        uiController.CreateCurrentTrickText(currentSegment, currentTrick);
    }

    /// <summary>
    /// Ends any manual first so its held time is in currentTrickScore before banking; 1000 at
    /// multiplier 1.4 adds 1400, truncated to int.
    /// </summary>
    public void EndCurrentLine()
    {
        if (bikeState.isManualling || bikeState.isNoseManualling)
        {
            EndManual();
        }
        currentLevelScore += (int)(currentTrickScore * trickMultiplier);
        uiController.SetLevelScore(currentLevelScore);
        // Pushes the last populated segment into currentTrick so the challenge checks see the
        // whole line.
        CreateNewSegment();
        if (!isTutorialLevel && bikeState.isActive)
        {
            CheckChallenges();
        }
        // Reset only after CheckChallenges, which reads currentTrickScore × trickMultiplier.
        trickMultiplier = 1f;
        uiController.setTrickMultiplier(1f);
        currentTrickScore = 0f;
        // Leaves the final line score on screen for a second before it is cleared.
        StartCoroutine("ClearTrickScoreWithDelay");
        currentSegment = new TrickSegment();
        currentSegment.tricks = new List<Trick>();
        currentTrick.Clear();
        uiController.TrickTweenOut();
    }

    private void CheckChallenges()
    {
        AchievementManager.Instance.CheckTrick(currentTrick);
        challengeController.CheckTrick(currentTrick);
        challengeController.CheckTrickScore(currentTrickScore * trickMultiplier);
        challengeController.CheckLevelScore(currentLevelScore);
    }

    /// <summary>
    /// Drops the line without adding anything to the level score.
    /// </summary>
    public void CrashCurrentLine()
    {
        trickMultiplier = 1f;
        uiController.setTrickMultiplier(1f);
        currentTrickScore = 0f;
        currentSegment = new TrickSegment();
        currentSegment.tricks = new List<Trick>();
        currentTrick.Clear();
        StartCoroutine("ClearTrickScoreWithDelay");
        uiController.TrickTweenOut();
    }

    private IEnumerator ClearTrickScoreWithDelay()
    {
        clearTrickScoreWithDelayRunning = true;
        // WaitForSeconds uses scaled time, unlike CoroutineUtil.WaitForRealSeconds.
        yield return new WaitForSeconds(1f);
        uiController.SetTrickScore(0);
        uiController.setTrickMultiplier(1f);
        clearTrickScoreWithDelayRunning = false;
    }

    public void SaveHighScore()
    {
        Debug.Log("Tester - Level" + levelNumber + "_highscore: " + PlayerPrefs.GetInt("Level" + levelNumber + "_highScore"));
        // Saves and submits only when the score beats the stored best and both mode flags read 0;
        // a missing flag key also reads 0.
        if (currentLevelScore > previousHighScore && PlayerPrefs.GetInt("glitchModeEnabled") == 0 && PlayerPrefs.GetInt("advancedGrindsEnabled") == 0)
        {
            PlayGameServices.submitScore(GameManager.Instance.currentLevelChallenges.leaderBoardID, currentLevelScore);
            uiController.TopTextTweenIn("New high score!", 0.4f);
            PlayerPrefs.SetInt("Level" + levelNumber + "_highScore", currentLevelScore);
            previousHighScore = currentLevelScore;
        }
    }

    public int GetLevelScore()
    {
        return currentLevelScore;
    }

    private void LateUpdate()
    {
        // Hold time stops while a manual or grind is paused, but spin time keeps running.
        if (trickInProgress && !bikeState.manualPaused && !bikeState.grindingPaused)
        {
            trickTimer += Time.deltaTime;
        }
        if (spinInProgress)
        {
            spinTimer += Time.deltaTime;
        }
        if (trickInProgress || spinInProgress)
        {
            if (!bikeState.grindingPaused)
            {
                uiController.SetTrickScore((int)(currentTrickScore + currentTrickValue * trickTimer + spinTimer * spinMultiplier));
            }
        }
        // The coroutine clears lineInProgress before its first yield, so the check below sees
        // false and only one end-of-line coroutine starts.
        if (lineInProgress && bikeState.hasFinishedLevel)
        {
            StartCoroutine("EndLineAfterOneMoreFrame");
        }
        if (lineInProgress && !bikeState.fwInAir && !bikeState.bwInAir && !bikeState.hasFinishedLevel)
        {
            StartCoroutine("EndLineAfterOneMoreFrame");
        }
        // Skipped if an end-of-line coroutine was just started, since lineInProgress is already
        // false; that coroutine then checks for the crash itself.
        if (bikeState.hasCrashed && lineInProgress)
        {
            lineInProgress = false;
            trickInProgress = false;
            spinInProgress = false;
            trickTimer = 0f;
            spinTimer = 0f;
            currentTrickValue = 0;
            CrashCurrentLine();
        }
    }

    /// <summary>
    /// Waits one frame and then the end of the next, and checks hasCrashed again so a crash
    /// reported just after landing discards the line instead of scoring it.
    /// </summary>
    private IEnumerator EndLineAfterOneMoreFrame()
    {
        lineInProgress = false;
        yield return null;
        yield return new WaitForEndOfFrame();
        if (bikeState.hasCrashed)
        {
            trickInProgress = false;
            spinInProgress = false;
            trickTimer = 0f;
            spinTimer = 0f;
            currentTrickValue = 0;
            CrashCurrentLine();
        }
        else
        {
            // Runs before the timers are cleared because EndManual inside it uses trickTimer.
            EndCurrentLine();
            trickInProgress = false;
            spinInProgress = false;
            trickTimer = 0f;
            spinTimer = 0f;
            currentTrickValue = 0;
        }
    }
}
