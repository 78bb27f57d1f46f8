// Unity engine stand-in: what a coroutine can wait on (YieldInstruction, WaitForSeconds, AsyncOperation, Coroutine).
using System;

namespace UnityEngine {
	public class YieldInstruction {
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float m_Seconds;

		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	// a scene load started by Application.LoadLevelAsync
	public class AsyncOperation : YieldInstruction {
		internal string m_Scene;
		internal float m_Progress;
		internal bool m_IsDone;

		public bool allowSceneActivation { get; set; } = true;

		public bool isDone { get { return m_IsDone; } }

		public float progress { get { return m_Progress; } }
	}

	// the handle StartCoroutine returns; yielding it waits until that coroutine ends
	public sealed class Coroutine : YieldInstruction {
		internal bool m_Done;
	}
}
