/*
 * Shows how many tasks pass a configurable filter and hides its own GameObject when none do.
 * TaskFilter turns the inspector-set group and state arrays into bitmasks once in ApplySettings,
 * and FilterTarget tests each task against those masks and the type list. Start applies the
 * settings, subscribes to the task manager's state-change callback and refreshes once at once;
 * every later state change triggers a full recount through GetTaskQueue. OnDestroy removes the
 * subscription.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using com.elvitix.mo.message;

public class GroupTaskCounter : MonoBehaviour
{
    [Serializable]
    public class TaskFilter : Filter<BaseTask>
    {
        public int[]    m_TaskTypes;
        public int[]    m_TaskGroup;
        public int[]    m_TaskState;

        private int     m_TaskGroupFlags;
        private int     m_TaskStateFlags;

        public TaskFilter()
        {
        }

        /// <summary>
        /// Must run before FilterTarget is used, because both masks start at zero and would reject
        /// every task. A null or empty list yields int.MaxValue so every group or state passes.
        /// Group values are OR'd in as masks as they are, while states become bit positions: states
        /// {1, 3} give 2 | 8 = 10.
        /// </summary>
        public void     ApplySettings()
        {
            if (m_TaskGroup == null || m_TaskGroup.Length == 0) {
                m_TaskGroupFlags = int.MaxValue;
            }
            else
            {
                m_TaskGroupFlags = 0;
                for (int i = 0; i < m_TaskGroup.Length; ++i) {
                    m_TaskGroupFlags |= m_TaskGroup[i];
                }
            }

            if (m_TaskState == null || m_TaskState.Length == 0) {
                m_TaskStateFlags = int.MaxValue;
            }
            else
            {
                m_TaskStateFlags = 0;
                for (int i = 0; i < m_TaskState.Length; ++i) {
                    m_TaskStateFlags |= 1 << (m_TaskState[i] & 31);
                }
            }
        }


        public override bool FilterTarget(BaseTask task)
        {
            if (task == null) return false;
            if ((task.m_Config.m_GroupID & m_TaskGroupFlags) == 0) return false;
            if (((1 << (int)task.m_State) & m_TaskStateFlags) == 0) return false;
            // A null or empty type list matches every task; otherwise the task's type must equal
            // one entry.
            bool tskTypemached = m_TaskTypes == null || m_TaskTypes.Length == 0;
            if (!tskTypemached)
            {
                for (int i = 0; i < m_TaskTypes.Length; i++)
                {
                    if (m_TaskTypes[i] == task.m_Config.m_TaskType)
                    {
                        tskTypemached = true;
                        break;
                    }
                }
            }
            return tskTypemached;
        }
    }


    public UILabel      m_Number;
    public TaskFilter   m_Filter;


    void    Start()
    {
        m_Filter.ApplySettings();
        TaskManager.m_Instance.AddTaskStateChangeCallback(OnTaskStateChanged);
        OnTaskStateChanged(null, TaskState.doing, TaskState.doing);
    }

    void    OnDestroy()
    {
        TaskManager.m_Instance.RemoveTaskStateChangeCallback(OnTaskStateChanged);
    }

    /// <summary>
    /// Ignores its arguments and recounts the whole filtered queue, which is why Start can call it
    /// with a null task.
    /// </summary>
    void    OnTaskStateChanged(BaseTask task, TaskState newState, TaskState oldState)
    {
        List<BaseTask> queue = TaskManager.m_Instance.GetTaskQueue(m_Filter);
        int count = queue != null ? queue.Count : 0;
        if (count > 0)
        {
            gameObject.SetActive(true);
            if (m_Number)
            {
                m_Number.text = count.ToString();
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
