/*
 * Plays a model's step-by-step build animation on an Animation component that Awake adds. Init
 * takes parsed ModelBuildData, loads that model's asset bundle in a coroutine and caches each
 * listed clip by name, and only then jumps to the start step. Each step plays the frame range
 * start to end of its asset clip, registered under a "start-end" name. curIndex moves only when a
 * step actually plays, so MoveToNext and MoveToLast return false at either end and leave the
 * position unchanged.
 */
using Game.Resource;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Model
{
    /// <summary>
    /// 组件搭建动画
    /// </summary>
    public class ModelBuildAnimation : MonoBehaviour
    {
        private Animation anim;

        private string curClipName;
        private string curAsset;
        private int curIndex;

        private ModelBuildData curData;
        private readonly Dictionary<string, AnimationClip> clipsPool = new Dictionary<string, AnimationClip>();

        void Awake()
        {
            // playAutomatically is off, so nothing plays until a step is chosen.
            anim = gameObject.AddComponent<Animation>();
            anim.playAutomatically = false;
        }

        private static string GetAnimationPath(string robotName, string robotId)
        {
            // The names are joined before Format runs, and Format then fills the {0} folder
            // segment with android.
            var filePath = "file:///" + ResourcesEx.GetDefaultRobotPathForName(robotName) + "/clip/{0}/" + robotId + ".assetbundle";
            return string.Format(filePath, "android");
        }

        /// <summary>
        /// The start step plays only after the clips finish loading; callback gets false if the
        /// bundle or one of its clips fails to load.
        /// </summary>
        public void Init(ModelBuildData data, int index = 0, System.Action<bool> callback = null)
        {
            curData = data;
            // Set before loading so the callback knows which step to start at; if loading fails,
            // the index stays here and nothing plays.
            curIndex = index;

            LoadClips(curData.clipNames, result =>
            {
                if (!result)
                {
                    if (callback != null)
                    {
                        callback(false);
                    }
                    return;
                }

                JumpToStep(curIndex);

                if (callback != null)
                {
                    callback(true);
                }
            });
        }

        [ContextMenu("MoveToNext")]
        public bool MoveToNext()
        {
            // JumpToStep leaves curIndex unchanged on failure, so past the last step this returns
            // false and stays on the same step.
            return JumpToStep(curIndex + 1);
        }

        [ContextMenu("MoveToLast")]
        public bool MoveToLast()
        {
            return JumpToStep(curIndex - 1);
        }

        /// <summary>
        /// 播放当前步骤动画
        /// </summary>
        public bool JumpToStep(int index)
        {
            var animData = GetAnimationData(index);
            if (animData == null)
            {
                return false;
            }

            var result = PlayAnimation(animData);
            if (!result)
            {
                return false;
            }
            // Updated only after a successful play, so curIndex always names the step last shown.
            curIndex = index;

            return true;
        }

        #region 加载动画资源
        /// <summary>
        /// 加载clip资源文件
        /// </summary>
        private void LoadClips(List<string> clipNames, System.Action<bool> callback)
        {
            // The result arrives later, once the coroutine has finished downloading.
            StartCoroutine(LoadClipBundle(curData, bundle =>
            {
                if (bundle == null)
                {
                    callback.SafeInvoke(false);
                    return;
                }

                var count = clipNames.Count;
                for (var i = 0; i < count; i++)
                {
                    var clipName = clipNames[i];
                    // One missing clip stops the loop and reports failure, as a missing bundle does.
                    var clip = bundle.Load(clipName) as AnimationClip;
                    if (clip == null)
                    {
                        Debug.LogError(string.Format("加载模型搭建动画失败：{0}", clipName));
                        callback.SafeInvoke(false);
                        return;
                    }
                    // clipsPool is never cleared, so clips from an earlier Init stay available
                    // under their names.
                    clipsPool[clipName] = clip;
                }

                callback.SafeInvoke(true);
            }));
        }

        private IEnumerator LoadClipBundle(ModelBuildData data, System.Action<AssetBundle> callback)
        {
            var path = GetAnimationPath(data.name, data.id);
            // The using block disposes the download object after the bundle has been handed to the
            // callback.
            using (var www = new WWW(path))
            {
                yield return www;

                var loadingError = www.error;
                if (!string.IsNullOrEmpty(loadingError))
                {
                    Debug.LogError(string.Format("加载搭建动画资源失败：{0}", path));
                    callback.SafeInvoke(null);
                    yield break;
                }

                var assetBundle = www.assetBundle;
                // The callback runs before Unload(false), so the clips it loads stay alive while
                // the bundle itself is released.
                callback.SafeInvoke(assetBundle);
                if (assetBundle != null)
                {
                    assetBundle.Unload(false);
                }
            }
        }
        #endregion

        #region 播放搭建动画
        /// <summary>
        /// 播放搭建动画
        /// </summary>
        private bool PlayAnimation(PartBuildData data)
        {
            // Clips are looked up in clipsPool by asset name; a step whose asset was never loaded
            // fails here.
            var clip = GetAnimationClip(data.asset);
            if (clip == null)
            {
                return false;
            }

            // 不重新加载动画
            var clipName = data.start + "-" + data.end;
            if (clipName == curClipName && data.asset == curAsset)
            {
                return true;
            }

            // 移除上一步动画剪辑
            if (!string.IsNullOrEmpty(curClipName))
            {
                // Destroys the clip registered under the previous step's name before the new one
                // is added.
                var lastClip = anim.GetClip(curClipName);
                Destroy(lastClip);
                anim.clip = null;
            }
            curClipName = clipName;
            curAsset = data.asset;

            // 添加当前步骤动画剪辑
            anim.AddClip(clip, curClipName, data.start, data.end);
            anim.clip = anim.GetClip(curClipName);
            anim.Play();
            return true;
        }

        private PartBuildData GetAnimationData(int index)
        {
            // Null until Init has been called.
            if (curData == null)
            {
                return null;
            }

            var steps = curData.steps;
            var count = steps.Count;

            // Any index outside 0..count-1 gives null, which JumpToStep reports as false.
            if (index < 0 || index >= count)
            {
                return null;
            }

            return steps[index];
        }

        private AnimationClip GetAnimationClip(string assetName)
        {
            AnimationClip clip;
            if (clipsPool.TryGetValue(assetName, out clip))
            {
                return clip;
            }
            return null;
        }
        #endregion
    }
}
