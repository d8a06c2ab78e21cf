namespace Bridge
{
    /// <summary>
    /// 敵の攻撃をプレイヤーに伝えるインターフェース
    /// </summary>
    interface IE2PAttack
    {
        /// <summary>
        /// プレイヤーに攻撃する処理
        /// </summary>
        /// <param name="damage">攻撃力</param>
        void ToPlayerAttack(int damage);
    }
}
