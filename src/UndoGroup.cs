/*
 * Groups one step's Undo records under a step number in a stack, so the newest record is on top.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class UndoGroup
{
	public int stepNum;
	[SerializeField]
	public Stack<Undo> undoStack;
	
	public UndoGroup ()
	{
		undoStack = new Stack<Undo>();
	}
	
	public void Push(Undo ud) {
		undoStack.Push(ud);
	}
	
	public void Reset() {
		stepNum = 0;
		undoStack.Clear();
	}
	
	/// <summary>
	/// The copy gets a new stack but shares the same Undo instances.
	/// </summary>
	public UndoGroup Clone() {
		UndoGroup next = new UndoGroup();
		
		next.stepNum = this.stepNum;
		
		
		// Stack enumeration runs top to bottom, so two passes keep the order. For example, A, B, C
		// with C on top fills tmpStack as C, B, A, which then pushes A, B, C, leaving C on top.
		Stack<Undo>tmpStack = new Stack<Undo>();	
		foreach (Undo obj in this.undoStack) {
			tmpStack.Push(obj);
		}		
		foreach (Undo obj in tmpStack) {
			next.undoStack.Push(obj);
		}
			
		return next;
	}
}
