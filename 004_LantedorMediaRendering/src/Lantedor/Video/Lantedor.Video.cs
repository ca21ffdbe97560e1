// The renderers import Lantedor.Video; they use none of its types, so the namespace is only declared here.
namespace Lantedor.Video
{
}
