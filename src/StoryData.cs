/*
 * Serializable record of a story's gimmick numbers, speaker flags, talk lines and hideNumL.
 */
using UnityEngine;
using System;

[Serializable]
public class StoryData
{

	public int[] gimmickNums;

	public bool[] speakerL;

	public int hideNumL;

	[Multiline] public string[] talk;
}
