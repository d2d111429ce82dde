/*
 * Static registry that maps a search type to a way of producing its service: a type built with
 * Activator, a prebuilt instance, a ServiceFactory or a delegate, each wrapped in a Registration
 * subclass. Register methods only validate their arguments and add to _registrations, and they
 * refuse a search type that is already present. The first successful Locate for a type runs
 * CreateInstance, checks the result against the search type and moves it from _registrations into
 * the _instances cache. Later lookups return that cached object, so each type yields one shared
 * instance.
 */
using System;
using System.Collections.Generic;

namespace GalviLor.ServiceLocator
{
    public static class ServiceLocator
    {
        /// <summary>
        /// Parameterless factory used by FactoryDelegateRegistration. It runs when the type is
        /// first located and is not called again after a successful locate.
        /// </summary>
        public delegate TInstance ServiceFactoryDelegate<TInstance>();

        #region Private nested class definitions

        /// <summary>
        /// Common base for the four registration kinds. SearchType is the dictionary key, and
        /// LocateInternal calls CreateInstance while holding both locks.
        /// </summary>
        abstract class Registration
        {
            protected Type _searchType;
                
            public abstract object CreateInstance();

            protected Registration(Type searchType)
            {
                _searchType = searchType;
            }

            public Type SearchType
            {
                get { return _searchType; }
            }
        }

        class TypeRegistration : Registration
        {
            protected Type _instanceType;

            public TypeRegistration(Type searchType, Type instanceType)
                : base(searchType)
            {
                _instanceType = instanceType;
            }

            public Type InstanceType
            {
                get { return _instanceType; }
            }

            public override object CreateInstance()
            {
                // Needs a public parameterless constructor on the instance type. Without one
                // Activator.CreateInstance throws, and the exception passes out of Locate.
                return Activator.CreateInstance(_instanceType);
            }
        }

        class InstanceRegistration : Registration
        {
            protected object _instance;

            public InstanceRegistration(Type searchType, object instance)
                : base(searchType)
            {
                _instance = instance;
            }

            public object Instance
            {
                get { return _instance; }
            }

            public override object CreateInstance()
            {
                return _instance;
            }
        }

        class FactoryRegistration<TInstance> : Registration
        {
            protected ServiceFactory<TInstance> _factory;

            public FactoryRegistration(Type searchType, ServiceFactory<TInstance> factory)
                : base(searchType)
            {
                _factory = factory;
            }

            public ServiceFactory<TInstance> Factory
            {
                get { return _factory; }
            }

            public override object CreateInstance()
            {
                return _factory.CreateInstance();
            }
        }

        class FactoryDelegateRegistration<TInstance> : Registration
        {
            protected ServiceFactoryDelegate<TInstance> _factoryDelegate;

            public FactoryDelegateRegistration(Type searchType, ServiceFactoryDelegate<TInstance> factoryDelegate)
                : base(searchType)
            {
                _factoryDelegate = factoryDelegate;
            }

            public ServiceFactoryDelegate<TInstance> FactoryDelegate
            {
                get { return _factoryDelegate; }
            }

            public override object CreateInstance()
            {
                return _factoryDelegate.Invoke();
            }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Pending registrations keyed by the exact search type; no lookup by base class or
        /// interface happens. RegisterInternal, UnregisterInternal and LocateInternal lock it.
        /// </summary>
        static Dictionary<Type, Registration> _registrations = new Dictionary<Type, Registration>();
        /// <summary>
        /// Objects already produced, keyed by search type; a null returned by a factory is stored
        /// here too.
        /// </summary>
        static Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        #endregion

        #region Public registration methods

        public static void Register<TInstance>()
        {
            Register(typeof(TInstance));
        }

        /// <summary>
        /// Registers a concrete type under itself, so Locate(typeof(X)) builds an X.
        /// </summary>
        public static void Register(Type instanceType)
        {
            Register(instanceType, instanceType);
        }

        public static void Register<TSearch, TInstance>() where TInstance : TSearch
        {
            Register(typeof(TSearch), typeof(TInstance));
        }

        /// <summary>
        /// Unlike the generic overload, nothing here ties instanceType to searchType at compile
        /// time. A mismatch shows up only as InvalidCastException from the first Locate.
        /// </summary>
        public static void Register(Type searchType, Type instanceType)
        {
            if(searchType == null)
                throw new ArgumentNullException("searchType");
            if(instanceType == null)
                throw new ArgumentNullException("instanceType");

            RegisterInternal(new TypeRegistration(searchType, instanceType));
        }

        public static void Register(object instance)
        {
            if(instance == null)
                throw new ArgumentNullException("instance");

            // Keys by the runtime type, so an object registered this way is found only by its
            // exact class, not by an interface it implements.
            Register(instance.GetType(), instance);
        }

        public static void Register<TSearch>(object instance)
        {
            Register(typeof(TSearch), instance);
        }

        public static void Register(Type searchType, object instance)
        {
            if (searchType == null)
                throw new ArgumentNullException("searchType");
            if (instance == null)
                throw new ArgumentNullException("instance");

            RegisterInternal(new InstanceRegistration(searchType, instance));
        }

        public static void Register<TInstance>(ServiceFactory<TInstance> factory)
        {
            Register<TInstance>(typeof(TInstance), factory);
        }

        public static void Register<TSearch, TInstance>(ServiceFactory<TInstance> factory) where TInstance : TSearch
        {
            Register<TInstance>(typeof(TSearch), factory);
        }

        public static void Register<TInstance>(Type searchType, ServiceFactory<TInstance> factory)
        {
            if(searchType == null)
                throw new ArgumentNullException("searchType");
            if(factory == null)
                throw new ArgumentNullException("factory");

            RegisterInternal(new FactoryRegistration<TInstance>(searchType, factory));
        }

        public static void Register<TInstance>(ServiceFactoryDelegate<TInstance> factoryDelegate)
        {
            Register<TInstance>(typeof(TInstance), factoryDelegate);
        }

        public static void Register<TSearch, TInstance>(ServiceFactoryDelegate<TInstance> factoryDelegate)
            where TInstance : TSearch
        {
            Register<TInstance>(typeof(TSearch), factoryDelegate);
        }

        public static void Register<TInstance>(Type searchType, ServiceFactoryDelegate<TInstance> factoryDelegate)
        {
            if(searchType == null)
                throw new ArgumentNullException("searchType");
            if(factoryDelegate == null)
                throw new ArgumentNullException("factoryDelegate");

            RegisterInternal(new FactoryDelegateRegistration<TInstance>(searchType, factoryDelegate));
        }

        #endregion

        #region Public unregistration methods

        public static void Unregister<TSearch>()
        {
            Unregister(typeof(TSearch));
        }

        /// <summary>
        /// Removes only a registration that has not been located yet. Once a type has been located,
        /// its cached instance stays in _instances and Locate keeps returning it.
        /// </summary>
        public static void Unregister(Type searchType)
        {
            if(searchType == null)
                throw new ArgumentNullException("searchType");

            UnregisterInternal(searchType);
        }

        #endregion

        #region Public location methods

        /// <summary>
        /// Throws InvalidOperationException when nothing is registered, and also when the
        /// registration produced null.
        /// </summary>
        public static TSearch Locate<TSearch>()
        {
            return (TSearch) Locate(typeof(TSearch));
        }

        public static object Locate(Type searchType)
        {
            if (searchType == null)
                throw new ArgumentNullException("searchType");

            var instance = LocateInternal(searchType);

            if(instance == null)
                throw new InvalidOperationException("Type " + searchType.FullName + " is not registered.");

            return instance;
        }

        public static TSearch LocateOptional<TSearch>()
        {
            return (TSearch) LocateOptional(typeof(TSearch));
        }

        /// <summary>
        /// Same lookup as Locate, but an unregistered type or a null result comes back as null
        /// instead of an exception.
        /// </summary>
        public static object LocateOptional(Type searchType)
        {
            if (searchType == null)
                throw new ArgumentNullException("searchType");

            return LocateInternal(searchType);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// A duplicate search type throws instead of replacing the earlier registration.
        /// </summary>
        static void RegisterInternal(Registration registration)
        {
            lock (_registrations)
            {
                if (_registrations.ContainsKey(registration.SearchType))
                    throw new InvalidOperationException("Type " + registration.SearchType.FullName + " is already registered.");

                _registrations.Add(registration.SearchType, registration);
            }
        }

        static void UnregisterInternal(Type t)
        {
            lock (_registrations)
            {
                _registrations.Remove(t);
            }
        }

        /// <summary>
        /// Locks _instances, then _registrations; this is the only place both are held, always in
        /// that order. A cached hit returns without touching _registrations. A factory that calls
        /// Locate on the same thread re-enters, since Monitor locks are reentrant.
        /// </summary>
        private static object LocateInternal(Type searchType)
        {
            lock(_instances)
            {
                object instance;

                if (_instances.TryGetValue(searchType, out instance))
                    return instance;

                lock(_registrations)
                {
                    Registration registration;

                    if (!_registrations.TryGetValue(searchType, out registration))
                        return null;

                    instance = registration.CreateInstance();
            
                    // Runs before the registration is removed, so a wrong-typed result leaves the
                    // registration in place and caches nothing. A null result passes this check.
                    if (instance != null && !searchType.IsAssignableFrom(instance.GetType()))
                        throw new InvalidCastException("Instance returned from registration cannot be cast to " + searchType.FullName + ".");

                    // From here on the type is served from _instances, and _registrations no
                    // longer holds it.
                    _registrations.Remove(searchType);

                    _instances.Add(searchType, instance);
                }

                return instance;
            }
        }

        #endregion
    }
}
