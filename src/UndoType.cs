/*
 * Enumerates three kinds of undo entry: move, spawn and destroy.
 */
using UnityEngine;

public enum UndoType {
	move,
	spawn,
	destroy
};
