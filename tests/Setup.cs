using Xunit;

// 游戏与引擎替身都有静态状态，测试逐个运行
[assembly: CollectionBehavior(DisableTestParallelization = true)]
