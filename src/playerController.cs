/*
 * Turns a move direction into the matching Animator trigger, moveUp, moveLeft, moveRight or
 * moveDown; any other Direction value sets no trigger.
 */
using UnityEngine;

public class playerController : MonoBehaviour {
    public Animator animator;

    public void changeDirection(Direction dir) {
        switch (dir) {
            case Direction.Up:
                animator.SetTrigger("moveUp");
                break;
            case Direction.Left:
                animator.SetTrigger("moveLeft");
                break;
            case Direction.Right:
                animator.SetTrigger("moveRight");
                break;
            case Direction.Down:
                animator.SetTrigger("moveDown");
                break;
        }
    }
}
