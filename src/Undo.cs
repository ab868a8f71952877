/*
 * Serializable record of one reversible change: the affected GameObject, the kind of change, a 2D
 * position and a direction.
 */
using System;
using UnityEngine;

[Serializable]
public class Undo
{
	public GameObject objectEntity;
	public UndoType undoType;
	public Vector2 undoPos;
	public Direction objectDir;
	
	public Undo ()
	{
		
	}
	
	public void setInfo(GameObject obj, UndoType ut, Vector2 pos, Direction dir) {
		objectEntity = obj;
		undoType = ut;
		undoPos = pos;
		objectDir = dir;
	}
	
	/// <summary>
	/// Shallow copy: the new Undo refers to the same GameObject, while the Vector2 and enum values
	/// are copied.
	/// </summary>
	public Undo Clone() {
		return new Undo () {
				objectEntity = this.objectEntity,
				undoType = this.undoType,
				undoPos = this.undoPos,
				objectDir = this.objectDir
		};
	}
}
