/*
 * Lists four directions: Up, Left, Right and Down.
 */
using UnityEngine;

public enum Direction {
	Up,
	Left,
	Right,
	Down
};
