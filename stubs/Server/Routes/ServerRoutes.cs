// Server stand-in (not the real backend): the one place where every area's routes are mapped.
using Microsoft.AspNetCore.Builder;

namespace GamesMedia.Server.Routes
{
    // Each area keeps its routes in its own file (Routes/<Area>Routes.cs, a static Map(app, state))
    // and adds one line here.
    public static class ServerRoutes
    {
        public static void MapAll(WebApplication app, ServerState state)
        {
            BootRoutes.Map(app, state);
            AnalyticsRoutes.Map(app, state);
            PaymentRoutes.Map(app, state);
            RoomRoutes.Map(app, state);
            ExtrasRoutes.Map(app, state);
            MediaRoutes.Map(app, state);
            AccountRoutes.Map(app, state);
            CatalogRoutes.Map(app, state);
            SoccerVRRoutes.Map(app, state);
            VideoPlayerRoutes.Map(app, state);
        }
    }
}
