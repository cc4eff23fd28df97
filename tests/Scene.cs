// Test helper: a fresh engine stand-in with its files in a temporary folder, and the objects a scene would hold.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene : IDisposable
{
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "deerTest" + Guid.NewGuid().ToString("N"));

	protected Scene()
	{
		Engine.Reset();
		Directory.CreateDirectory(folder);
		Application.persistentDataPath = folder;
	}

	public void Dispose() { Directory.Delete(folder, true); }

	/// <summary>An object with the given components, under a parent when one is given.</summary>
	protected static GameObject Make(string name, Transform parent = null, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		foreach (Type t in components) go.AddComponent(t);
		return go;
	}

	/// <summary>Runs the loop, failing on any error the game logged or threw.</summary>
	protected static void Run(float seconds)
	{
		Engine.Run(seconds);
		Assert.Empty(Engine.errors);
	}
}
