/*
 * Parsed build sequence for one model: the ordered steps, the distinct clip asset names they use,
 * one picture name per stage, and the first step index of each stage. Stages are numbered from 1
 * and cover consecutive runs of steps. A stage's length is therefore the gap between its start
 * step and the next stage's start step.
 */
using System.Collections.Generic;

namespace Model
{
    public class ModelBuildData
    {
        public string name;                                        // 模型名称：控制器
        public string id;                                          // 模型id: 搭建说明id

        public readonly List<string> clipNames = new List<string>();// 动画剪辑名称列表
        public readonly List<string> stageTexNames = new List<string>();// 包含贴图名称的列表, index = stage - 1
        public readonly List<PartBuildData> steps = new List<PartBuildData>();
        public readonly Dictionary<int, int> stageToStep = new Dictionary<int, int>(); // <阶段, 步骤起点>

        public int StepCount
        {
            get
            {
                return steps.Count;
            }
        }

        public int StageCount
        {
            get
            {
                return stageToStep.Count;
            }
        }

        public void AddClipName(string clipName)
        {
            // Keeps clipNames unique and free of empty names, so LoadClips loads each asset once.
            if (clipNames.Contains(clipName))
            {
                return;
            }
            if (string.IsNullOrEmpty(clipName))
            {
                return;
            }
            clipNames.Add(clipName);
        }

        public int StepToStage(int stepIndex)
        {
            var data = GetStepData(stepIndex);
            if (data == null)
            {
                // An index outside the steps maps to StageCount, the last stage, instead of
                // failing.
                return StageCount;
            }

            return data.stage;
        }

        public PartBuildData GetStepData(int stepIndex)
        {
            if (stepIndex < 0 || stepIndex >= StepCount)
            {
                return null;
            }

            return steps[stepIndex];
        }

        public PartBuildData GetStartStepInStage(int stageIndex)
        {
            int step;
            if (!stageToStep.TryGetValue(stageIndex, out step))
            {
                return null;
            }

            // The stored start index is recorded during parsing right after that step is added, so
            // it points into steps.
            return steps[step];
        }

        public bool IsStartStepInStage(PartBuildData stepData)
        {
            int step;
            if (stageToStep.TryGetValue(stepData.stage, out step))
            {
                // True only for the first step of its stage.
                return stepData.index == step;
            }
            return false;
        }

        /// <summary>
        /// 获取阶段包含步骤的个数
        /// </summary>
        public int GetStepLength(int stageIndex)
        {
            // Stages are numbered from 1, so 0 and anything past StageCount give 0.
            if (stageIndex <= 0 || stageIndex > StageCount)
            {
                return 0;
            }

            var curStage = stageIndex;
            var nextStage = stageIndex + 1;

            var curData = GetStartStepInStage(curStage);
            var nextData = GetStartStepInStage(nextStage);
            if (nextData == null)
            {
                // Last stage: with 10 steps and the stage starting at step 7 this gives 3, the
                // steps from 7 to 9.
                return StepCount - curData.index;
            }
            // With stages starting at steps 0 and 4, stage 1 has 4 - 0 = 4 steps.
            return nextData.index - curData.index;
        }
    }
}
