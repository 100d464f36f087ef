/*
 * Hands out ScorePrompt instances for Play, reusing pooled ones first and instantiating the
 * "TextPrompt" resource when the pool is empty. The pool starts with the entries of scoreP_cache
 * in Awake, and each ScorePrompt adds itself back through Recycle once its fade has finished.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 分数提示管理器
/// 通过Play 播放分数提示
/// </summary>
public class ScorePromptMgr : MonoBehaviour
{
	// 单例
	private static ScorePromptMgr _instance;
	public static ScorePromptMgr Instance
	{
		get
		{
			return _instance;
		}
	}

    public ScorePrompt[] scoreP_cache;

	private GameObject _tempEffectObject;
	private ScorePrompt _tempEffect;
	private List<ScorePrompt> _effectPool = new List<ScorePrompt>();

	#region Unity Method
	private void Awake()
	{
		_instance = this;

        // Every entry in scoreP_cache goes into the initial pool in array order.
        for (int i = 0; i < scoreP_cache.Length; i++)
        {
            _effectPool.Add(scoreP_cache[i]);
        }
    }
	#endregion

	// 播放一个分数提示
	public void Play(Vector3 p_pos, int p_score)
	{
		if (_effectPool.Count <= 0)
		{
			_tempEffectObject = Instantiate(Resources.Load("TextPrompt")) as GameObject;
			_tempEffectObject.transform.position = p_pos;
			_tempEffectObject.transform.parent = this.transform;
			// A new instance is not pooled now; it joins the pool only when its own fade ends and
			// it calls Recycle.
			_tempEffect = _tempEffectObject.AddComponent<ScorePrompt>();		// 添加脚本
			_tempEffect.Set(p_pos, p_score);
			_tempEffect = null;
			_tempEffectObject = null;
		}
		else
		{
			// Prompts are taken from the front and returned to the back, so the one returned
			// longest ago is reused first.
			_tempEffect = _effectPool[0];
			_effectPool.RemoveAt(0);
			_tempEffect.transform.position = p_pos;
			_tempEffect.Set(p_pos, p_score);
			_tempEffect = null;
		}
	}

	// 回收至对象池
	public void Recycle(ScorePrompt p_effect)
	{
		// No duplicate check, so the caller must return each prompt once per use.
		_effectPool.Add(p_effect);
	}

}
