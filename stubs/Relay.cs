// Stand-in for the Unity Relay service: each join code is a file in the temp folder that holds its allocation,
// so that a second game on this machine can join with the code that the first one printed.
using System;
using System.IO;
using System.Threading.Tasks;
using Unity.Services.Relay.Models;

namespace Unity.Services.Relay.Models
{
    public class Allocation { public Guid AllocationId; }
    public class JoinAllocation { public Guid AllocationId; }
}

namespace Unity.Services.Relay
{
    public class RelayServiceException(string message) : Exception(message) { }

    public class RelayService
    {
        public static RelayService Instance = new();

        private static string CodeFile(string joinCode) => Path.Combine(Path.GetTempPath(), "relay-join-code-" + joinCode);

        public Task<Allocation> CreateAllocationAsync(int maxConnections) => Task.FromResult(new Allocation { AllocationId = Guid.NewGuid() });

        public Task<string> GetJoinCodeAsync(Guid allocationId)
        {
            string joinCode = allocationId.ToString("N")[..6].ToUpper();
            File.WriteAllText(CodeFile(joinCode), allocationId.ToString());
            return Task.FromResult(joinCode);
        }

        public Task<JoinAllocation> JoinAllocationAsync(string joinCode)
        {
            string codeFile = CodeFile(joinCode);
            if (!File.Exists(codeFile))
                throw new RelayServiceException("Join code not found: " + joinCode);
            return Task.FromResult(new JoinAllocation { AllocationId = Guid.Parse(File.ReadAllText(codeFile)) });
        }
    }
}
