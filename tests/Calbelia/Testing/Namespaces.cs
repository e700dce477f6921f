// Namespaces that the first commit's fixtures and mocks import without using any of their types.
namespace Calbelia.Infra.IServices
{
	internal static class Placeholder
	{
	}
}

namespace Calbelia.Core.Interfaces
{
	internal static class Placeholder
	{
	}
}

namespace Calbelia.Diagnostics.Resource
{
	internal static class Placeholder
	{
	}
}

namespace Calbelia.Security.Cryptography
{
	internal static class Placeholder
	{
	}
}

namespace Calbelia.Profile
{
	internal static class Placeholder
	{
	}
}

namespace Calbelia.ExtensionInterface
{
	internal static class Placeholder
	{
	}
}