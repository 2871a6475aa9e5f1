/*
 * Plays the queued completed achievements one note at a time. Start loads the note prefab;
 * ShowNextTask then takes the head of the queue, spawns an AchNote under this object and listens
 * to its states. Leaving spawns the next note, and waitting destroys the old one. When the queue
 * is empty, Submit claims a task reward and shows a message for each pending achievement reward.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using com.elvitix.mo.message;
using ElviTix.CommonSpace;

public class AchNotification : SyncAssetsMono
{
    UnityEngine.Object m_AchNote;

    List<BaseTask> m_UnShowingList;

    AchNote m_Current;

    int m_TaskID;

    IEnumerator Start() {
        m_UnShowingList = TaskManager.Instance.GetTaskQueue(TaskState.complish, new AchievementFilter(true));

        // Polls the asset once per frame until it has loaded; nothing is shown before that.
        while (!m_AchNote) {
            m_AchNote = GetAsset("UI/UI_AchNote");
            yield return null;
        }

        if (!ShowNextTask()) {
            Submit();
        }else {
            MsgCenter.Instance.Clicked = OnMsgClick;
        }
    }

    bool ShowNextTask() {
        if (m_UnShowingList.Count == 0) {
            return false;
        }

        // gen
        var ts = m_UnShowingList[0];
        m_UnShowingList.RemoveAt(0);

        // create object
        GameObject note = ComponentToolkit.Instantiate(transform,"note", m_AchNote);

        m_Current = note.GetComponent<AchNote>();

        m_Current.NotifyCallback = OnAchNoteStateChange;

        m_Current.NotifyTask(this, ts);

        return true;
    }

    /// <summary>
    /// Because StopShow sends leaving before waitting, the next note is created while the old one
    /// still exists, and destroying the old one also stops its pending display coroutine.
    /// </summary>
    void OnAchNoteStateChange(AchNote ach, AchNote.NoteStat st) {
        if (st == AchNote.NoteStat.leaving) {
            if (!ShowNextTask()) {
                Submit();
            }
        }else if(AchNote.NoteStat.waitting == st) {
            ach.NotifyCallback = null;
            Destroy(ach.gameObject);
        }
    }

    void Submit() {
        TaskManager.Instance.GetTaskReward(null, TaskManager.Instance.FindTaskByID(m_TaskID));

        List<TaskReward> tx = TaskManager.Instance.AchievementGood;
        // Walks backwards so that removing each entry leaves the remaining indexes valid; the list
        // is empty afterwards.
        for (int i = tx.Count - 1; i >= 0; --i) {
            TaskReward g = tx[i];
            var d = new RewardVisitor("reward", g);
            TaskDataProvider.DataInstance.DeclareCustom(d);
            tx.RemoveAt(i);
            MsgCenter.ShowMessage(23, new string[] { "itemName=" + TaskReward.GetName(g) });
        }

        MsgCenter.Instance.Clicked = null;
    }

    // 消息框点击
    public void AchNoteClickCallback() {
        if(GuideSystem.Instance.isGuiding()) {
            return;
        }
        m_UnShowingList.Clear();
        if (m_Current) {
            m_TaskID = m_Current.NotifiedTask.Actor.m_ID;
            m_Current.StopShow();
            m_Current = null;
        }
    }

    void OnMsgClick(UnityEngine.GameObject go) {
        if (GuideSystem.Instance.isGuiding()) {
            return;
        }
        if (m_Current) {
            m_Current.StopShow();
        }
    }
}
