/*
 * Maps the keyboard onto the IInputer methods: raw axes for movement, and key presses of Space, Z,
 * X and C for jump, attack, special and grow.
 */
using UnityEngine;

namespace Player
{
    public class KeyInputer : MonoBehaviour , IInputer
    {

        public float MoveH()
        {
            return Input.GetAxisRaw("Horizontal");
        }

        public float MoveV()
        {
            return Input.GetAxisRaw("Vertical");
        }

        public bool JumpButton()
        {
            return Input.GetKeyDown(KeyCode.Space);
        }

        public bool AttackButton()
        {
            return Input.GetKeyDown(KeyCode.Z);
        }

        public bool UpAttackButton()
        {
            // True only on the frame Z goes down while Space is already held.
            return (Input.GetKeyDown(KeyCode.Z) && Input.GetKey(KeyCode.Space));
        }

        public bool SpecialButton()
        {
            return Input.GetKeyDown(KeyCode.X);
        }

        public bool GrowButton()
        {
            return Input.GetKeyDown(KeyCode.C);
        }
    }
}
