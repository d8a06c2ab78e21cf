namespace Bridge
{
    /// <summary>
    /// プレイヤーの攻撃を敵に伝える
    /// </summary>
    interface IP2EAttack
    {
        /// <summary>
        /// 敵に攻撃をする処理
        /// </summary>
        /// <param name="damage">ダメージ</param>
        void ToEnemyAttack(int damage);
    }
}
