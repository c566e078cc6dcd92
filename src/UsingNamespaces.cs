// 只为 using 指令而存在的空命名空间 (PlayerHandle, BattleDataModel, BallCmdModel)
namespace cs
{
}

namespace GameProtocol
{
}

namespace Iocp
{
}
