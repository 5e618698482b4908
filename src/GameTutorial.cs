/*
 * Runs a click-through tutorial in which each instruction is shown in turn after a delay, with
 * time slowed to TimeScale and its target object moved into the tutorial panel. Pressing the
 * button inside the shown instruction advances to the next one, and after the last one the game's
 * objective counter is notified. QueueIDs, renumbered 1 to n when the list is edited, decide which
 * instruction matches the running count.
 */
using Sirenix.OdinInspector;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameTutorial : MonoBehaviour
{
    [System.Serializable]
    public class Tutorial
    {
        public int QueueID;
        public GameObject Instruction;
        public Transform TargetObject;

        [HideInInspector]
        public Transform ParentCache;
    }

    [VerticalGroup("Tutorial", PaddingTop = 5, PaddingBottom = 5)]
    [BoxGroup("Tutorial/Tutorial Settings")]
    [SerializeField]
    private float InstructionDelay = 0;

    [BoxGroup("Tutorial/Tutorial Settings")]
    [Range(0, 1)]
    [SerializeField]
    private float TimeScale = 0;

    [VerticalGroup("UI", PaddingBottom = 5)]
    [FoldoutGroup("UI/UI Panels")]
    [SerializeField]
    private GameObject TutorialPanel = null;

    [HideInInspector]
    public Transform CacheParent = null;

    [VerticalGroup("Instructions", PaddingBottom = 5)]
    [BoxGroup("Instructions/Tutorial Instructions")]
    [ListDrawerSettings(ShowIndexLabels = false, DraggableItems = true, ShowPaging = true, NumberOfItemsPerPage = 10)]
    [OnValueChanged("SpecifyIndex")]
    [SerializeField]
    private List<Tutorial> Instructions = new List<Tutorial>();

    private int count = 0;

    private WaitForSeconds Delay = null;

    /// <summary>
    /// Called by the inspector when the list changes; the coroutine matches on QueueID, so IDs must
    /// run from 1 to n with no gaps.
    /// </summary>
    private void SpecifyIndex()
    {
        if (Instructions.Count > 0)
        {
            for (int i = 0; i < Instructions.Count; i++)
            {
                Instructions[i].QueueID = (i + 1);
            }
        }
    }

    #region System Callbacks
    // Start is called before the first frame update
    private void Start()
    {
        InitializeTutorial();
        QueueInstruction();
    }
    #endregion

    #region Tutorial System
    private void InitializeTutorial()
    {
        TutorialPanel.SetActive(false);

        // Built once and reused for every step.
        Delay = new WaitForSeconds(InstructionDelay);

        for (int i = 0; i < Instructions.Count; i++)
        {
            Instructions[i].Instruction.GetComponentInChildren<Button>().onClick.AddListener(() => QueueInstruction());
            Instructions[i].Instruction.SetActive(false);
            // The parent is cached before any reparenting so ResetParents can return each target
            // to its original place.
            Instructions[i].ParentCache = Instructions[i].TargetObject.transform.parent;
        }
    }

    public void QueueInstruction()
    {
        Time.timeScale = 1;

        ResetParents();

        TutorialPanel.SetActive(false);

        // count is the number of instructions started so far. With three instructions, Start shows
        // the first, two clicks show the second and third, and the next click calls
        // ObjectiveComplete. With an empty list, Start completes immediately.
        if (count != Instructions.Count)
        {
            count++;
            StartCoroutine(ShowNextInstruction());
        }
        else if (count == Instructions.Count)
        {
            GameManager.Instance.ObjectiveComplete();
        }
    }

    private IEnumerator ShowNextInstruction()
    {
        // The wait runs on scaled time, which QueueInstruction has just set to 1.
        yield return Delay;

        TutorialPanel.SetActive(true);

        // Set after the delay so that a TimeScale of 0 cannot stall the wait itself.
        Time.timeScale = TimeScale;

        for (int i = 0; i < Instructions.Count; i++)
        {
            if (count == Instructions[i].QueueID)
            {
                Instructions[i].Instruction.SetActive(true);
                Instructions[i].TargetObject.SetParent(TutorialPanel.transform);
            }
            else
            {
                Instructions[i].Instruction.SetActive(false);
            }
        }
    }

    private void ResetParents()
    {
        for (int i = 0; i < Instructions.Count; i++)
        {
            // Restores every target, including ones not moved this step.
            Instructions[i].TargetObject.SetParent(Instructions[i].ParentCache.transform);
        }
    }
    #endregion
}
