using System;
using System.Threading;
using System.Threading.Tasks;

namespace MiroZa.C2
{

    public class Validator : IValidator
    {
        public int ValidationTimeout { get; private set; }
        public C2Client Client { get; private set; }
        public Task ValidatorTask { get; private set; }

        private CancellationToken _cancellationToken;
        private Action<Exception> _callback;

        public Validator(C2Client client, int validationTimeout, CancellationToken ct, Action<Exception> callback)
        {
            this.Client = client;
            this.ValidationTimeout = validationTimeout;
            this._cancellationToken = ct;
            this._callback = callback;
            this.ValidatorTask = new Task(Validate);
        }

        public void Start()
        {
            ValidatorTask.Start();
        }

        public async void Validate()
        {
            while (!_cancellationToken.IsCancellationRequested)
            {
                Thread.Sleep(ValidationTimeout * 1000);
                try
                {
                    await this.Client.ValidateToken(new TokenValidationRequest());
                }
                catch (Exception e)
                {
                    _callback?.Invoke(e);
                }
            }
        }

    }
}
