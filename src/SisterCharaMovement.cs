/*
 * Sets up a sister character's Animator, swapping in a serialized controller when costume number 1
 * is selected, and fires its give-item trigger.
 */
using UnityEngine;

public class SisterCharaMovement : MonoBehaviour
{
    private Animator animator;

    [SerializeField] private RuntimeAnimatorController dlcController;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    private void Start()
    {
        //DLCの表示
        if (SingletonMonoBehaviour<DLCManager>.Instance.CaroCostumeNo == 1)
        {
            animator.runtimeAnimatorController = dlcController;
        }
    }

    public void AnimateGiveItem()
    {
        // The trigger name is the enum member's name, so it must match a parameter in whichever
        // controller is active.
        animator.SetTrigger(Constants.CSisterAnimation.GiveItem.ToString());
    }
}
