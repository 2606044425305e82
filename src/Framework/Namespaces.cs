// Namespaces the scripts name in their using directives; they hold nothing of their own.
namespace Framework
{
}

namespace Game.Module
{
}

namespace Game.ViewModel
{
}

namespace Common
{
}
