/*
 * Fires the "Run Sequence" trigger on this object's Animator, cached once in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnimationTrigger : MonoBehaviour
{
    private Animator _animator;

    public void RunAnimation()
    {
        _animator.SetTrigger("Run Sequence");
    }

    void Start()
    {
        // RunAnimation depends on this cached Animator, so it cannot work before Start runs.
        _animator = GetComponent<Animator>();
    }
}
