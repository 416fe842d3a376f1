// The wizard steps name this namespace; they use no member of it (their Count/Select/Sum are
// System.Linq's).
namespace Common.Extensions
{
}
