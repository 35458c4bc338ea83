// Part of the stand-in for the Unity engine: the world, its objects, the frame, scene loads and destruction.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// The engine's state: scene objects and prefabs in creation order, the Awakes owed, the
	/// coroutines, the objects to destroy, the scenes, tags and layers.
	/// </summary>
	internal static class Engine
	{
		internal static readonly string[] BuiltInTags = { "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController" };

		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<GameObject> s_Prefabs = new List<GameObject>();
		internal static bool s_PrefabMode;
		internal static bool s_Building;
		internal static List<MonoBehaviour> s_Deferred = new List<MonoBehaviour>();
		internal static List<MonoBehaviour> s_Collecting;
		internal static List<Object> s_PendingDestroy = new List<Object>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static int s_FixedSteps;
		internal static Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static string s_CurrentScene;
		internal static string s_PendingLoad;
		internal static AsyncOperation s_PendingOperation;
		internal static bool s_QuitRequested;
		internal static List<string> s_Tags = new List<string>(BuiltInTags);
		internal static string[] s_Layers = NewLayers();

		private static string[] NewLayers()
		{
			string[] layers = new string[32];
			layers[0] = "Default";
			layers[1] = "TransparentFX";
			layers[2] = "Ignore Raycast";
			layers[4] = "Water";
			return layers;
		}

		internal static void Reset()
		{
			foreach (GameObject go in s_Objects)
			{
				MarkDestroyed(go);
			}
			foreach (GameObject go in s_Prefabs)
			{
				MarkDestroyed(go);
			}
			s_Objects.Clear();
			s_Prefabs.Clear();
			s_PrefabMode = false;
			s_Building = false;
			s_Deferred.Clear();
			s_Collecting = null;
			s_PendingDestroy.Clear();
			s_Coroutines.Clear();
			s_FixedSteps = 0;
			s_Scenes.Clear();
			s_CurrentScene = null;
			s_PendingLoad = null;
			s_PendingOperation = null;
			s_QuitRequested = false;
			s_Tags = new List<string>(BuiltInTags);
			s_Layers = NewLayers();
		}

		internal static void AddObject(GameObject go)
		{
			go.m_IsPrefab = s_PrefabMode;
			if (s_PrefabMode)
			{
				s_Prefabs.Add(go);
			}
			else
			{
				s_Objects.Add(go);
			}
		}

		internal static void CheckTag(string tag)
		{
			if (!s_Tags.Contains(tag))
			{
				throw new UnityException("Tag: " + tag + " is not defined.");
			}
		}

		/// <summary>
		/// A new script awakes now if its object is active; while a scene is built its Awake waits
		/// for the builder to return, and Instantiate collects the copies' Awakes until the copy is whole.
		/// </summary>
		internal static void ComponentAdded(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if ((object)behaviour == null || component.gameObject.m_IsPrefab)
			{
				return;
			}
			if (s_Collecting != null)
			{
				s_Collecting.Add(behaviour);
			}
			else
			{
				AwakeOrDefer(behaviour);
			}
		}

		internal static void AwakeOrDefer(MonoBehaviour behaviour)
		{
			if (s_Building)
			{
				if (!s_Deferred.Contains(behaviour))
				{
					s_Deferred.Add(behaviour);
				}
			}
			else if (Object.Alive(behaviour) && !behaviour.m_Awoken && behaviour.gameObject.IsActiveInHierarchy())
			{
				behaviour.m_Awoken = true;
				// Only Awake is sent here; Unity follows it with OnEnable for an enabled script.
				Messages.Send(behaviour, "Awake");
			}
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.m_IsPrefab)
			{
				return;
			}
			if (!nowActive)
			{
				// Deactivation only ends coroutines here; Unity also sends OnDisable to the
				// enabled scripts below.
				EndDeadCoroutines();
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			Subtree(go, tree);
			foreach (GameObject g in tree)
			{
				foreach (Component component in g.m_Components.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if ((object)behaviour != null && !behaviour.m_Awoken)
					{
						AwakeOrDefer(behaviour);
					}
				}
			}
		}

		internal static void Subtree(GameObject root, List<GameObject> into)
		{
			into.Add(root);
			foreach (Transform child in root.transform.m_Children)
			{
				Subtree(child.gameObject, into);
			}
		}

		/// <summary>One frame, in Unity's order.</summary>
		internal static void Frame()
		{
			Time.s_FrameCount++;
			Input.BeginFrame();
			Time.s_DeltaTime = Time.FrameTime * Time.s_TimeScale;
			Time.s_Time += (double)Time.FrameTime * Time.s_TimeScale;
			while (RunStarts())
			{
			}
			// Exactly one fixed step runs per frame whenever time runs; Unity runs FixedUpdate and
			// the physics step as many times as fixed timesteps fit into the elapsed time, which
			// can be zero or several.
			if (Time.s_TimeScale > 0f)
			{
				RunPhase("FixedUpdate", true);
				Physics.Step();
				s_FixedSteps++;
				ResumeCoroutines(true);
			}
			if (Input.s_Clicked)
			{
				Physics.Click(Input.s_MousePosition);
			}
			RunPhase("Update", true);
			ResumeCoroutines(false);
			RunPhase("LateUpdate", true);
			GUI.s_Log.Clear();
			// OnGUI is sent once per frame here; Unity sends it once per GUI event, so at least
			// for layout and for repaint each frame.
			RunPhase("OnGUI", true);
			Gizmos.s_Lines.Clear();
			// OnDrawGizmos reaches the awake, enabled scripts here every frame; Unity calls it
			// only in the editor, when gizmos are drawn.
			RunPhase("OnDrawGizmos", false);
			DestroyPending();
			if (s_PendingLoad != null)
			{
				string scene = s_PendingLoad;
				AsyncOperation operation = s_PendingOperation;
				s_PendingLoad = null;
				s_PendingOperation = null;
				LoadScene(scene);
				if (operation != null)
				{
					operation.m_Done = true;
				}
			}
			Input.EndFrame();
		}

		/// <summary>Starts the scripts not started yet; true when any started, since their Starts may make more.</summary>
		private static bool RunStarts()
		{
			bool started = false;
			foreach (GameObject go in s_Objects.ToArray())
			{
				foreach (Component component in go.m_Components.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (Object.Alive(behaviour) && behaviour.m_Awoken && !behaviour.m_Started && behaviour.enabled && go.IsActiveInHierarchy())
					{
						behaviour.m_Started = true;
						started = true;
						Messages.Send(behaviour, "Start");
					}
				}
			}
			return started;
		}

		/// <summary>Sends the message to every switched-on, awake (and, when asked, started) script of an active scene object.</summary>
		private static void RunPhase(string message, bool needStarted)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				foreach (Component component in go.m_Components.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (Object.Alive(behaviour) && behaviour.m_Awoken && (behaviour.m_Started || !needStarted) && behaviour.enabled && go.IsActiveInHierarchy())
					{
						Messages.Send(behaviour, message);
					}
				}
			}
		}

		internal static void StartCoroutine(Coroutine coroutine)
		{
			Step(coroutine);
			if (!coroutine.m_Finished)
			{
				s_Coroutines.Add(coroutine);
			}
		}

		private static void Step(Coroutine coroutine)
		{
			try
			{
				if (!coroutine.m_Routine.MoveNext())
				{
					coroutine.m_Finished = true;
					return;
				}
			}
			catch (Exception e)
			{
				coroutine.m_Finished = true;
				Messages.LogException(e);
				return;
			}
			coroutine.m_Wait = coroutine.m_Routine.Current;
			coroutine.m_WaitFrame = Time.s_FrameCount;
			coroutine.m_WaitFixedStep = s_FixedSteps;
			WaitForSeconds seconds = coroutine.m_Wait as WaitForSeconds;
			if (seconds != null)
			{
				coroutine.m_WaitUntil = Time.s_Time + seconds.m_Seconds;
			}
		}

		/// <summary>
		/// In the fixed phase, the coroutines waiting for a fixed update; otherwise the others, from
		/// the frame after they yielded on.
		/// </summary>
		private static void ResumeCoroutines(bool fixedPhase)
		{
			EndDeadCoroutines();
			foreach (Coroutine coroutine in s_Coroutines.ToArray())
			{
				if (!coroutine.m_Finished && IsAlive(coroutine) && IsReady(coroutine, fixedPhase))
				{
					Step(coroutine);
				}
			}
			EndDeadCoroutines();
		}

		private static bool IsAlive(Coroutine coroutine)
		{
			return Object.Alive(coroutine.m_Owner) && coroutine.m_Owner.gameObject.IsActiveInHierarchy();
		}

		private static bool IsReady(Coroutine coroutine, bool fixedPhase)
		{
			object wait = coroutine.m_Wait;
			if (wait is WaitForFixedUpdate)
			{
				return fixedPhase && s_FixedSteps > coroutine.m_WaitFixedStep;
			}
			if (fixedPhase || Time.s_FrameCount <= coroutine.m_WaitFrame)
			{
				return false;
			}
			if (wait is WaitForSeconds)
			{
				return Time.s_Time >= coroutine.m_WaitUntil - 1e-6;
			}
			if (wait is AsyncOperation)
			{
				return ((AsyncOperation)wait).isDone;
			}
			if (wait is Coroutine)
			{
				return ((Coroutine)wait).m_Finished;
			}
			// Any other yielded value, a WaitForEndOfFrame among them, resumes after the next
			// frame's Update; Unity resumes a WaitForEndOfFrame at the end of the same frame.
			return true;
		}

		/// <summary>Ends the coroutines whose script is destroyed or whose object is inactive.</summary>
		internal static void EndDeadCoroutines()
		{
			for (int i = s_Coroutines.Count - 1; i >= 0; i--)
			{
				Coroutine coroutine = s_Coroutines[i];
				if (coroutine.m_Finished || !IsAlive(coroutine))
				{
					coroutine.m_Finished = true;
					s_Coroutines.RemoveAt(i);
				}
			}
		}

		internal static void DestroyLater(Object obj)
		{
			if (Object.Alive(obj) && !s_PendingDestroy.Contains(obj))
			{
				s_PendingDestroy.Add(obj);
			}
		}

		internal static void DestroyPending()
		{
			while (s_PendingDestroy.Count > 0)
			{
				Object[] batch = s_PendingDestroy.ToArray();
				s_PendingDestroy.Clear();
				foreach (Object obj in batch)
				{
					DestroyNow(obj);
				}
			}
		}

		/// <summary>Sends OnDestroy to the awake scripts, then the object (with its children) or component is gone.</summary>
		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj))
			{
				return;
			}
			if (obj is GameObject)
			{
				DestroyObject((GameObject)obj);
			}
			else if (obj is Transform)
			{
				Debug.LogError("Destroying the Transform component is not permitted. Destroy the GameObject instead.");
			}
			else if (obj is Component)
			{
				Component component = (Component)obj;
				MonoBehaviour behaviour = component as MonoBehaviour;
				if ((object)behaviour != null && behaviour.m_Awoken)
				{
					// No OnDisable comes before this OnDestroy, unlike Unity, which sends
					// OnDisable first to an enabled script of an active object.
					Messages.Send(behaviour, "OnDestroy");
				}
				component.m_Destroyed = true;
				component.gameObject.m_Components.Remove(component);
				EndDeadCoroutines();
			}
			else
			{
				obj.m_Destroyed = true;
			}
		}

		private static void DestroyObject(GameObject go)
		{
			List<GameObject> tree = new List<GameObject>();
			Subtree(go, tree);
			foreach (GameObject g in tree)
			{
				foreach (Component component in g.m_Components.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (Object.Alive(behaviour) && behaviour.m_Awoken)
					{
						Messages.Send(behaviour, "OnDestroy");
					}
				}
			}
			if (go.m_Destroyed)
			{
				return;
			}
			foreach (GameObject g in tree)
			{
				MarkDestroyed(g);
				s_Objects.Remove(g);
				s_Prefabs.Remove(g);
			}
			Transform parent = go.transform.m_Parent;
			if ((object)parent != null)
			{
				parent.m_Children.Remove(go.transform);
			}
			EndDeadCoroutines();
		}

		private static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component component in go.m_Components)
			{
				component.m_Destroyed = true;
			}
		}

		/// <summary>A load at the end of this frame; the last request wins.</summary>
		internal static void RequestLoad(string scene, AsyncOperation operation)
		{
			s_PendingLoad = scene;
			s_PendingOperation = operation;
		}

		/// <summary>
		/// Destroys the scene objects whose root DontDestroyOnLoad doesn't keep, runs the builder,
		/// then the new scene's Awakes in creation order.
		/// </summary>
		internal static void LoadScene(string scene)
		{
			Action build;
			if (!s_Scenes.TryGetValue(scene, out build))
			{
				throw new ArgumentException("Scene '" + scene + "' is not registered");
			}
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_Destroyed && (object)go.transform.m_Parent == null && !go.m_Kept)
				{
					DestroyObject(go);
				}
			}
			s_CurrentScene = scene;
			s_Deferred.Clear();
			s_Building = true;
			try
			{
				build();
			}
			finally
			{
				s_Building = false;
			}
			MonoBehaviour[] deferred = s_Deferred.ToArray();
			s_Deferred.Clear();
			foreach (MonoBehaviour behaviour in deferred)
			{
				AwakeOrDefer(behaviour);
			}
		}
	}
}
