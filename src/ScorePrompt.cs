/*
 * Shows a floating "$score" text that moves to a random nearby point over 0.5 s, fades from full
 * to zero alpha over 1 s, then hides itself and returns to ScorePromptMgr's pool. Set starts the
 * move, and iTween completion callbacks chain OnDoneMove and OnFadeToComplete by name.
 */
using UnityEngine;
using System;

/// <summary>
/// 分数提示
/// </summary>
public class ScorePrompt : MonoBehaviour
{
	private TMPro.TextMeshPro _text;
	/// <summary>
	/// Bounds for the random offset on each axis; Set may flip either sign, and a flip carries over
	/// into later calls on the same instance.
	/// </summary>
	private float _dis_min = 1;
	private float _dis_max = 3;

	/// <summary>
	/// 分数提示设置
	/// </summary>
	/// <param name="p_pos"></param>
	/// <param name="p_score"></param>
	public void Set(Vector3 p_pos, int p_score)
	{
		if (_text == null)
		{
			_text = GetComponent<TMPro.TextMeshPro>();
		}

		gameObject.SetActive(true);
		_text.alpha = 1;
		_text.text = "$" + p_score;
		
		this.transform.position = p_pos;

		// Integer Range(0, 100) yields 0 to 99, so the flip happens for 51 to 99, 49 of 100
		// values; with both flipped from 1 and 3, the offset range becomes -1 to -3.
		if (UnityEngine.Random.Range(0, 100) > 50)
		{
			_dis_min *= -1;
		}
		if (UnityEngine.Random.Range(0, 100) > 50)
		{
			_dis_max *= -1;
		}

		Vector3 pos = new Vector3(UnityEngine.Random.Range(_dis_min, _dis_max), UnityEngine.Random.Range(_dis_min, _dis_max), UnityEngine.Random.Range(_dis_min, _dis_max));
		// The target is the local position plus the offset, so the move is relative to where p_pos
		// placed the object.
		iTween.MoveTo(gameObject, iTween.Hash("position", transform.localPosition + pos, "islocal", true, "time", 0.5f, "oncomplete", "OnDoneMove", "oncompletetarget", gameObject));
	}

	private void OnDoneMove()
	{
		// Each step passes the current alpha to OnFadeUpdate; the fade completes after 1 second.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1, "to", 0, "time", 1, "onupdate", "OnFadeUpdate", "oncomplete", "OnFadeToComplete"));
	}

	private void OnFadeUpdate(object p_value)
	{
		_text.alpha = (float)p_value;
	}

	private void OnFadeToComplete()
	{
		gameObject.SetActive(false);
		ScorePromptMgr.Instance.Recycle(this);
	}
}
