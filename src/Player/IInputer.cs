namespace Player
{
    /// <summary>
    /// MoveH's value becomes the horizontal scale, so its sign sets the facing direction.
    /// </summary>
    interface IInputer
    {
        //移動水平
        float MoveH();
        //移動垂直
        float MoveV();
        //ジャンプ
        bool JumpButton();
        //攻撃
        bool AttackButton();
        //攻撃（上）
        bool UpAttackButton();
        //特殊攻撃
        bool SpecialButton();
        //育成
        bool GrowButton();

    }
}
