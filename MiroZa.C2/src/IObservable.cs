/*
 * Push contract UpdateDownloader uses to send progress to registered observers.
 */
namespace MiroZa.C2
{

    public interface IObservable<T>
    {
        void Notify(T data);
        void Subscribe(IObserver<T> observer);
        void Unsubscribe(IObserver<T> observer);
    }

}
