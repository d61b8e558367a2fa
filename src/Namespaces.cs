// Namespaces that using lines name (App.Utilities in eight panels and BaseMechanism, Config in LabelProvider)
// but that hold none of the classes those files call: each class they call is global or lives elsewhere.
namespace App.Utilities
{
}

namespace Config
{
}
