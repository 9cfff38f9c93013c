/*
 * Resolves UI GameObjects by UIType and caches them in _UIDict. HomePage types are found by path
 * under the HomePage object, Room types under the room manager, and the Tip prefab is loaded once
 * and shared. Singleton<UIManager>.Create must run while HomePage exists, since the constructor
 * looks it up.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UIFrame
{
    /// <summary>
    /// UI 管理
    /// </summary>
    public class UIManager
    {
        /// <summary>
        /// 存储 场景上的 UI
        /// </summary>
        public Dictionary<UIType, GameObject> _UIDict = new Dictionary<UIType, GameObject>();

        private Transform _canvas;
		private GameObject go;
        private static GameObject tips;
        public static UIManager Instance { get { return Singleton<UIManager>.Instance; } }

        private UIManager()
        {
            _canvas = GameObject.Find("HomePage").transform;
		}

        public GameObject GetSingleUI(UIType uiType)
        {
            // A cached object destroyed by Unity compares equal to null, so it is looked up again
            // instead of returned.
            if (_UIDict.ContainsKey(uiType) && _UIDict[uiType] != null)
            {
                return _UIDict[uiType];
            }
            else
            {
                if (uiType.type == Type.Room)
                {
                    go = Object.FindObjectOfType<managerConnect>().roomManager.gameObject;
                    if (uiType.Path != UIType.RoomView.Path)
                    {
                        go = go.transform.Find(uiType.Path).gameObject;
                    }
                }
                else if (uiType.type == Type.Tip)
                {
                    // tips is static, so the prefab survives recreating the manager; once
                    // destroyed, it compares equal to null and is loaded again.
                    if (tips == null)
                    {
                        go = LoadSceneAsync.instance.LoadAsset("Prefab/NewTips");
                        tips = go;
                    }
                    else
                    {
                        go = tips;
                    }
                }
                else
                {
					// Transform.Find returns null for a missing path, so a wrong path throws here
					// on .gameObject.
					go = _canvas.Find(uiType.Path).gameObject;
				}
                _UIDict.AddOrReplace(uiType, go);
                return go;
            }
        }
        public void DestroySingleUI(UIType uiType)
        {
            if (!_UIDict.ContainsKey(uiType))
            {
                return;
            }else if (_UIDict[uiType] == null)
            {
                _UIDict.Remove(uiType);
                return;
            }
            Object.Destroy(_UIDict[uiType]);
            _UIDict.Remove(uiType);
        }

    }
}
