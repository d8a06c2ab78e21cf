namespace Bridge
{
    /// <summary>
    /// ギミックでプレイヤーのポイントを変更する処理
    /// </summary>
    interface IG2PDegPoint
    {
        /// <summary>
        /// A negative point lowers the gauge. The result is clamped to 0..60.
        /// </summary>
        void ToDegPoint(int point);
    }
}
