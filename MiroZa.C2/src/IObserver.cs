/*
 * Receives each value an IObservable pushes through Notify.
 */
namespace MiroZa.C2
{
    public interface IObserver<T>
    {
        void Update(T data);
    }
}
