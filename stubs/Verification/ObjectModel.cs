// Stand-in for the verification host's object model (Sage.Environment.Verification.ObjectModel):
// the check factory and check contracts, the SystemCheck base that runs a check for a context,
// and the check result.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Sage.Environment.Verification.ObjectModel {

    /// <summary>
    /// The occasions on which the host runs its checks.
    /// </summary>
    [Flags]
    public enum ExecutionContext {
        None = 0,
        Setup = 1,
        Paths = 2,
        Startup = 4
    }

    /// <summary>
    /// Names the contexts in which a check runs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ExecutionContextConditionAttribute : Attribute {
        public ExecutionContextConditionAttribute(ExecutionContext contexts) {
            this.Contexts = contexts;
        }

        public ExecutionContext Contexts { get; private set; }
    }

    /// <summary>
    /// Makes the checks of a plug-in.
    /// </summary>
    public interface ISystemCheckFactory {
        ReadOnlyCollection<ISystemCheck> CreateSystemChecks();
    }

    /// <summary>
    /// One check the host can run.
    /// </summary>
    public interface ISystemCheck {
        string Title { get; }

        /// <summary>
        /// Runs the check for the context; returns null when the check does not apply to it.
        /// </summary>
        ISystemCheckResult Execute(ExecutionContext context);
    }

    /// <summary>
    /// The outcome of one run of a check.
    /// </summary>
    public interface ISystemCheckResult {
        bool Passed { get; }
        string Message { get; }
        ReadOnlyCollection<string> Details { get; }
    }

    /// <summary>
    /// Base of a check: runs DoExecute when the context condition matches and collects the
    /// details the check adds.
    /// </summary>
    public abstract class SystemCheck : ISystemCheck {
        readonly List<string> _details = new List<string>();

        protected SystemCheck(string title) {
            this.Title = title;
        }

        public string Title { get; private set; }

        internal ReadOnlyCollection<string> Details {
            get { return new List<string>(_details).AsReadOnly(); }
        }

        public ISystemCheckResult Execute(ExecutionContext context) {
            var condition = (ExecutionContextConditionAttribute)Attribute.GetCustomAttribute(this.GetType(), typeof(ExecutionContextConditionAttribute));
            if (condition != null && (condition.Contexts & context) == ExecutionContext.None) {
                return null;
            }
            _details.Clear();
            try {
                return this.DoExecute();
            } catch (Exception ex) {
                return new SystemCheckResult(false, ex.Message, this.Details);
            }
        }

        protected abstract ISystemCheckResult DoExecute();

        protected void AddDetailsItem(string item) {
            _details.Add(item);
        }
    }

    /// <summary>
    /// A check result carrying the details collected so far.
    /// </summary>
    public sealed class SystemCheckResult : ISystemCheckResult {
        internal SystemCheckResult(bool passed, string message, ReadOnlyCollection<string> details) {
            this.Passed = passed;
            this.Message = message;
            this.Details = details;
        }

        public bool Passed { get; private set; }
        public string Message { get; private set; }
        public ReadOnlyCollection<string> Details { get; private set; }

        public static ISystemCheckResult CreatePassResult(SystemCheck check, string message) {
            return new SystemCheckResult(true, message, check.Details);
        }
    }
}
