/*
 * Base of the JSON table loaders (ConfigManagerByJson); it holds nothing of its own.
 */
namespace GameFrameWork
{
    public abstract class JsonLoadManager
    {
    }
}
