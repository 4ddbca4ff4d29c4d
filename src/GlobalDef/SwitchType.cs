namespace GlobalDef
{
	public enum SwitchType
    {
        /// <summary>
        /// SCREEN_QUALITY is 0.
        /// </summary>
        SCREEN_QUALITY = 0, // 画面品质 高低中
        SOUND,  //音效
        BACKGROUND_SOUND,    //设置背景音乐开闭
    }
}
