/*
 * Drives a loaded robot model's servo angles from game events. Handlers registered in OnEnable
 * turn action payloads and single-angle adjustments into calls to AddActionServoData, which either
 * snaps a servo to its angle or queues a timed tween in actionServos. Update then advances every
 * queued tween each frame, writes its angle to the servo and drops tweens that have finished.
 * After the parts load, transforms are reparented following the model's parent-to-children table,
 * and only then is the finish callback invoked.
 */
using System;
using System.Collections.Generic;
using Game.Event;
using UnityEngine;

namespace Model
{
    public class ActionModel : ModelView
    {
        /// <summary>
        /// Tweens in progress, at most one per servo id, because AddActionServoData reuses an
        /// existing entry for an id instead of adding a second.
        /// </summary>
        readonly List<ActionServoData> actionServos = new List<ActionServoData>();
        public ActionModel()
            : base()
        {
        }

        /// <summary>
        /// Each Regist here has a matching UnRegist in OnDisable with the same handler; keep the
        /// two lists in step so a disabled model stops reacting to these events.
        /// </summary>
        void OnEnable()
        {
            EventMgr.Inst.Regist(EventID.Ctrl_Robot_Action, OnSimulateAction);
            EventMgr.Inst.Regist(EventID.Adjust_Angle_For_UI, OnAdjustInput);
            EventMgr.Inst.Regist(EventID.Read_Back_Msg_Ack_Success, OnReadAction);
        }

        void OnDisable()
        {
            EventMgr.Inst.UnRegist(EventID.Ctrl_Robot_Action, OnSimulateAction);
            EventMgr.Inst.UnRegist(EventID.Adjust_Angle_For_UI, OnAdjustInput);
            EventMgr.Inst.UnRegist(EventID.Read_Back_Msg_Ack_Success, OnReadAction);
        }

        public override void ResetTransform()
        {
            // Running tweens are dropped first so none of them moves a servo again after the
            // transform is reset.
            actionServos.Clear();
            SetTransform(Data.actionTransform);
        }

        protected override void OnLoadEnd()
        {
            // Parts are reset before reparenting, and the finish callback runs last, once the
            // hierarchy is in its final shape.
            ResetParts();
            AttachParent(Data);
            OnFinish.SafeInvoke(this);
        }

        void AttachParent(ModelData data)
        {
            var parent_children = data.parentToChildren;
            // A parent with a PartView decides through AttachChild how children attach (LineView
            // and MCView ignore the call); any other parent gets its children by plain SetParent,
            // with their world pose kept.
            foreach (var pair in parent_children)
            {
                string parentName = pair.Key;
                List<PartData> childrenData = pair.Value;
                Transform parentTrans = GetPartTrans(parentName);
                PartView parentPart = GetPartView(parentTrans);
                if (parentPart)
                {
                    for (int i = 0; i < childrenData.Count; i++)
                    {
                        string childName = childrenData[i].name;
                        Transform childTrans = GetPartTrans(childName);
                        parentPart.AttachChild(childTrans);
                    }
                }
                else
                {
                    for (int i = 0; i < childrenData.Count; i++)
                    {
                        string childName = childrenData[i].name;
                        Transform childTrans = GetPartTrans(childName);
                        childTrans.SetParent(parentTrans, true);
                    }
                }
            }
        }

        /// <summary>
        /// Unknown servo ids are ignored. Duration is in milliseconds: 500 starts a 0.5 second
        /// tween from the servo's current angle, and a repeated command for the same id restarts
        /// its entry from wherever the servo is now.
        /// </summary>
        void AddActionServoData(int id, int angle, int duration = 0)
        {
            ServoView servo = GetServoView(id);
            if (servo == null)
            {
                return;
            }
            //模拟执行Action.
            if (duration > 0)
            {
                ActionServoData action = actionServos.Find((d) => { return d.id == id; });
                if (action == null)
                {
                    action = new ActionServoData();
                    actionServos.Add(action);
                }
                action.id = id;
                action.duration = duration;
                action.Play(servo.CurAngle, angle, duration / 1000.0f);
            }
            else
            {
                // A running tween for this servo would overwrite the angle on the next Update.
                actionServos.RemoveAll((d) => { return d.id == id; });
                servo.SetAngle(angle);
            }
        }

        void OnSimulateAction(EventArg arg)
        {
            Action action = arg[0] as Action;
            if (action == null)
            {
                return;
            }
            // Every servo in the action shares the same sportTime, so all of them reach their
            // targets together; a sportTime of 0 snaps them at once.
            foreach (var pair in action.rotas)
            {
                short rota = pair.Value;
                AddActionServoData(pair.Key, rota, action.sportTime);
            }
        }

        void OnAdjustInput(EventArg arg)
        {
            // The payload must hold boxed ints for id and angle; no duration is passed, so the
            // servo snaps immediately.
            int id = (int)arg[0];
            int angle = (int)arg[1];
            AddActionServoData(id, angle);
        }

        void OnReadAction(EventArg arg)
        {
            // Read-back acknowledgements carry the same payload shape as a control action and are
            // shown the same way.
            OnSimulateAction(arg);
        }

        void Update()
        {
            if (actionServos.Count <= 0) { return; }
            int index = 0;
            // The index only advances when the current entry stays; a removed entry shifts the
            // next one into the same slot.
            while (index < actionServos.Count)
            {
                ActionServoData action = actionServos[index];
                if (action.Update())
                {
                    actionServos.Remove(action);
                }
                else
                {
                    ++index;
                }

                // A tween that just finished was removed above, but its final angle is still
                // applied here, so the servo lands exactly on its target.
                ServoView servo = GetServoView(action.id);
                if (servo == null) { continue; }
                servo.SetAngle(action.rota);
            }
        }

        /// <summary>
        /// One servo's linear tween from fromRota to targetRota over duration seconds.
        /// </summary>
        public class ActionServoData
        {
            public int id;
            //角度值。
            public float rota;
            public float fromRota;
            public int targetRota;
            //持续时间。
            public float duration;
            //当前时间。
            public float time;
            //是否在播放中。
            public bool isPlaying;

            /// <summary>
            /// Only called with a positive duration from AddActionServoData, which keeps the
            /// division in Update finite.
            /// </summary>
            public void Play(float rota, int target, float duration)
            {
                this.rota = rota;
                this.fromRota = rota;
                this.targetRota = target;
                this.duration = duration;
                this.time = 0;
                this.isPlaying = true;
            }

            public bool Update()
            {
                if (!isPlaying) { return false; }
                // Example: from 30 to 90 over 0.5 s; at time 0.25 percent is 0.5 and rota is 60.
                // Once time passes duration, percent clamps to 1, rota equals the target and the
                // tween ends.
                time += Time.deltaTime;
                //生成一个百分比。
                float percent = time / duration;
                //限制0-1之间，超过1则停止播放。
                percent = Mathf.Clamp01(percent);
                //逻辑更新。
                rota = Mathf.Lerp(fromRota, targetRota, percent);
                //比较数值是否完成.
                if (Mathf.Abs(rota - targetRota) <= 0.01f)
                {
                    // Snapping removes the leftover within the 0.01 tolerance; true comes back
                    // only on this finishing frame, and false afterwards because isPlaying is
                    // cleared.
                    rota = targetRota;
                    isPlaying = false;
                    return true;
                }
                return false;
            }
        }
    }
}
