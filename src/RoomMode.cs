public enum RoomMode {
    匹配, //匹配模式
    组队,//组队模式
    单人, //单人模式
}
