/*
 * Background token check: Start begins it and ValidatorTask tracks its run.
 */
using System.Threading.Tasks;

namespace MiroZa.C2
{
    public interface IValidator
    {
        Task ValidatorTask { get; }
        void Start();
    }
}
