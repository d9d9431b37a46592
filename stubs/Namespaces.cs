// Stand-in for the Renvaren UI framework (the maker's, not available here): namespaces that src/ imports
// but from which it uses no type. Declaring them empty is enough for the using directives to resolve.

namespace Renvaren.UIElements.Configuration
{
}

namespace Renvaren.UICharts.XPath
{
}

namespace Renvaren.Controls.CommonControls
{
}
