/*
 * Tests that AddAllSingletons copies entries from BaseSingleton.AllSingletons and
 * ObjectContainer.Current into a ServiceCollection, keeping each container lifetime and skipping
 * null instances. Both sources are static, so their entries remain after each test.
 */
using Cysano.Infrastructure;
using Microsoft.Extensions.DependencyInjection;
using NewLife.Model;
using Xunit;

namespace Cysano.AspNetCore.Tests
{
    public class SingletonServiceExtensionsTests
    {
        /// <summary>
        /// Each test uses its own nested types, so entries left in the shared static registries do
        /// not collide.
        /// </summary>
        public class Instance { }
        public class Shared { }
        public class PerResolve { }
        public class Missing { }

        [Fact]
        public void CopiesSingletonsAndContainerServices()
        {
            var instance = new Instance();
            // The stored object itself must come back from the provider, not a new copy.
            BaseSingleton.AllSingletons[typeof(Instance)] = instance;
            ObjectContainer.Current.AddSingleton<Shared, Shared>();
            ObjectContainer.Current.AddTransient<PerResolve, PerResolve>();
            var services = new ServiceCollection();

            services.AddAllSingletons();
            var provider = services.BuildServiceProvider();

            Assert.Same(instance, provider.GetService(typeof(Instance)));
            // A container singleton resolves to one shared object.
            Assert.Same(provider.GetService(typeof(Shared)), provider.GetService(typeof(Shared)));
            // A transient registration must give a new object on each resolve.
            Assert.NotSame(provider.GetService(typeof(PerResolve)), provider.GetService(typeof(PerResolve)));
        }

        [Fact]
        public void SkipsNullInstance()
        {
            // A type mapped to null must add no descriptor at all.
            BaseSingleton.AllSingletons[typeof(Missing)] = null;
            var services = new ServiceCollection();

            services.AddAllSingletons();

            Assert.DoesNotContain(services, d => d.ServiceType == typeof(Missing));
        }
    }
}
