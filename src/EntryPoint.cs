/*
 * Runs the plugin lifecycle for the iiko front API. The constructor sets up Serilog and the plugin
 * context, initializes the view session, and then starts SailPlay.Plugin with the stack of
 * subscriptions. Dispose undoes this in reverse. It stops SailPlay.Plugin, pops and disposes the
 * subscriptions, shuts the view session down and flushes Serilog. A failure in one stage is logged
 * to the terminal log, and the later stages still run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Awesome.Iiko.ViewSession;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Serilog;
using Serilog.Events;
using Sentry;
using Sentry.Serilog;
using static Plugin.Consts;

namespace Plugin
{
    /// <summary>
    /// Точка входа в плагин, реализация интерфейса Resto.Front.Api.IFrontPlugin
    /// </summary>
    [PluginLicenseModuleId(PluginLicenseModuleId)]
    public sealed class EntryPoint : IFrontPlugin
    {
        // коллекция всех подписок плагина
        private readonly Stack<IDisposable> subscriptions;

        /// <summary>
        /// Конструктор плагина.
        /// </summary>
        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();

            // The constructor never throws. Any startup exception is only written to the terminal
            // log, and whatever was set up before the failure stays in place.
            try
            {
                InitializeComponents();
                ViewSession.Initialize();
                // Run receives the same stack that Dispose later empties.
                SailPlay.Plugin.Run(subscriptions, ProjectName, ReleaseType, ReleaseVersion);
                Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}", ProjectName, ReleaseVersion, ReleaseType);
            }
            catch (Exception ex)
            {
                // This uses the iiko log rather than Serilog, because the failure may have come
                // from InitializeLogger before Log.Logger was replaced.
                PluginContext.Log.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Инициализация компонентов
        /// </summary>
        private void InitializeComponents()
        {
            // обязательно нужно настроить логи, иначе DI скорее всего "сломается"
            InitializeLogger();

            // инициализируем контекст плагина
            SailPlay.PluginContext.Initialize();
        }

        /// <summary>
        /// Настройка логирования
        /// </summary>
        private static void InitializeLogger()
        {
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", ProjectName)
                .Enrich.WithProperty("SourceName", SourceName)
                .Enrich.WithProperty("ReleaseVersion", ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", ReleaseType)
                .WriteTo.Sentry(item =>
                {
                    item.Dsn = SentryDsn;
                    item.SendDefaultPii = true;
                    item.StackTraceMode = StackTraceMode.Enhanced;
                    item.MaxBreadcrumbs = 100;
                    item.Environment = ReleaseType;
                    item.Release = ReleaseVersion;
                    // Information and above are kept as breadcrumbs, but only Warning and above
                    // become Sentry events, so the constructor's start message is logged as a warning
                    // in order to be reported.
                    item.MinimumBreadcrumbLevel = LogEventLevel.Information;
                    item.MinimumEventLevel = LogEventLevel.Warning;

                    item.DefaultTags.Add("ProjectName", ProjectName);
                    item.DefaultTags.Add("SourceName", SourceName);
                    item.DefaultTags.Add("ReleaseVersion", ReleaseVersion);
                    item.DefaultTags.Add("ReleaseType", ReleaseType);
                    // This queries PluginContext.Operations while the logger is being built, so
                    // the host terminal and restaurant must already be available. If they are not,
                    // the exception escapes InitializeLogger and lands in the constructor's catch.
                    AddIikoTags(item);
                })
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        // Добавление тегов iiko
        private static void AddIikoTags(SentrySerilogOptions item)
        {
            var terminal = PluginContext.Operations.GetHostTerminal();
            item.DefaultTags.Add("TerminalId", terminal.Id.ToString());
            item.DefaultTags.Add("TerminalName", terminal.Name);
            var restaurant = PluginContext.Operations.GetHostRestaurant();
            item.DefaultTags.Add("RestaurantName", restaurant.Name);
            item.DefaultTags.Add("DepartmentCode", restaurant.DepartmentCode);
        }

        #region Реализация IDisposable

        public void Dispose()
        {
            try
            {
                // InvalidComObjectException is swallowed silently here and in the subscription
                // loop, while other exceptions are logged. In both cases the rest of the teardown
                // still runs.
                SailPlay.Plugin.Stop();
            }

            catch (InvalidComObjectException)
            {
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error(ex.Message, ex);
            }

            // Pop runs before Dispose, so the subscriptions are disposed in reverse order of
            // registration. A subscription whose Dispose throws has already been removed, so the
            // loop always ends.
            while (subscriptions.Any())
            {
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (InvalidComObjectException)
                {
                }
                catch (Exception ex)
                {
                    PluginContext.Log.Error(ex.Message, ex);
                }
            }
            try
            {
                // The view session is shut down after the subscriptions, mirroring its
                // initialization before Run.
                ViewSession.Shutdown();
            }
            catch (Exception ex)
            {
                PluginContext.Log.Error(ex.Message, ex);
            }
            // Closing Serilog flushes the Sentry and iiko sinks. The final message therefore goes
            // directly to the terminal log.
            Log.CloseAndFlush();
            PluginContext.Log.Info("Plugin stopped.");
        }

        #endregion
    }
}
