/*
 * Copies registrations into an ASP.NET Core service collection: first the instances held in
 * BaseSingleton.AllSingletons, then each ObjectContainer.Current registration, keeping its NewLife
 * lifetime.
 */
using Microsoft.Extensions.DependencyInjection;
using NewLife;
using NewLife.Model;

namespace Cysano.Infrastructure
{
    public static class SingletonServiceExtensions
    {
        public static void AddAllSingletons(this IServiceCollection services)
        {
            foreach (var item in BaseSingleton.AllSingletons)
            {
                var type = item.Key;
                var obj = item.Value;
                // Entries with a null instance are skipped, because this AddSingleton overload
                // needs an actual object.
                if (obj != null)
                    services.AddSingleton(type, obj);
            }

            foreach (var item in ObjectContainer.Current.Services)
            {
                var type = item.ServiceType;
                var imp = item.ImplementationType;

                // Skips any service type that implements IServiceProvider.
                if (type.GetInterfaces().Contains(typeof(IServiceProvider))) continue;
                // The type-to-type overloads below need an implementation type, so entries without
                // one are not copied.
                if (imp == null) continue;
                // A lifetime outside these three cases registers nothing.
                switch (item.Lifetime)
                {
                    case ObjectLifetime.Singleton:
                        services.AddSingleton(type, imp);
                        break;
                    case ObjectLifetime.Transient:
                        services.AddTransient(type, imp);
                        break;
                    case ObjectLifetime.Scoped:
                        services.AddScoped(type, imp);
                        break;
                }
            }
        }
    }
}
