/*
 * Runs a repeating token check for C2Client. After each interval it calls ValidateToken and passes
 * any failure to the callback, looping until the cancellation token fires. The work is built as a
 * cold task at construction, so nothing runs until Start.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace MiroZa.C2
{

    public class Validator : IValidator
    {
        public int ValidationInterval { get; private set; }
        public C2Client Client { get; private set; }
        public Task ValidatorTask { get; private set; }

        private CancellationToken _cancellationToken;
        private Action<Exception> _callback;
        private Task<Task> _validation;

        public Validator(C2Client client, int validationInterval, CancellationToken ct, Action<Exception> callback)
        {
            this.Client = client;
            this.ValidationInterval = validationInterval;
            this._cancellationToken = ct;
            this._callback = callback;
            this._validation = new Task<Task>(Validate);
            // Unwrap makes ValidatorTask follow the whole async loop, not just the creation of its
            // inner task.
            this.ValidatorTask = _validation.Unwrap();
        }

        public void Start()
        {
            // Task.Start throws if called a second time, so Start can be used only once.
            _validation.Start();
        }

        public async Task Validate()
        {
            while (!_cancellationToken.IsCancellationRequested)
            {
                // The interval is in seconds, so 30 gives a 30000 ms wait. A cancel during the
                // wait throws, ending the loop and leaving ValidatorTask cancelled.
                await Task.Delay(ValidationInterval * 1000, _cancellationToken);
                try
                {
                    await this.Client.ValidateToken(new TokenValidationRequest());
                }
                catch (Exception e)
                {
                    // Failures don't end the loop; the next check follows after another interval.
                    _callback?.Invoke(e);
                }
            }
        }

    }
}
