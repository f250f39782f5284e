using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts from an empty engine and fails if a script threw.</summary>
public abstract class Frame : IDisposable
{
	protected Frame () { Engine.Reset (); UnityEngine.Random.InitState (1); }
	public void Dispose () { Assert.Empty (Engine.Exceptions); }
}
