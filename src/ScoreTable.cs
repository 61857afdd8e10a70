using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// Dictionary of gameState keyed by string; the protected constructor lets serialization rebuild
/// it.
/// </summary>
[System.Serializable]
class ScoreTable : Dictionary<string,gameState>
{
	public ScoreTable () {}

	protected ScoreTable (SerializationInfo info, StreamingContext context) : base(info, context) {}
	
}
