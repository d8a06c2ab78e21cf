namespace Player
{
    //プレイヤーの状態
    public enum PlayerStateNum { SEED, BUD, FlOWER }
}
