// ClientCategorizer.Core is named by CommandCategoryAdd's using; nothing in it is used.
namespace ClientCategorizer.Core
{
}
