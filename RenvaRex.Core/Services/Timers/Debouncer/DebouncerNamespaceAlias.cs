// Lets files that import only RenvaRex.Core.Services.Timers write Debouncer.ExecutionTime, as they
// do; a using directive does not bring in sub-namespaces.
global using Debouncer = RenvaRex.Core.Services.Timers.Debouncer;
