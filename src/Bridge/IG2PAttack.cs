namespace Bridge
{
    /// <summary>
    /// ギミックからプレイヤーにくるダメージのインターフェース
    /// </summary>
    interface IG2PAttack
    {
        /// <summary>
        /// プレイヤーに攻撃する処理
        /// </summary>
        /// <param name="damage">攻撃力</param>
        void ToPlayerAttack(int damage);
    }
}
