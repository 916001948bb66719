/*
 * Plain stand-in for the host's native nga_gms3d.dll (Taylor level-to-draped continuation); not
 * the host's library. Built by stubs/Stubs.csproj with gcc into libnga_gms3d.so. An ELF symbol
 * cannot carry the plug-in's mangled entry name, so gmsgxnet.dll.config maps that name to
 * TaylorLevel2Draped here, which hands the call to the managed stubs (stubs/native/NgaGms3d.cs);
 * they register their handler with gx_set_callback.
 */

typedef int (*taylor_handler)(void *geo, int *log_wa, int *target_pg, int *grid_pg, int terms, double *dx, double *dy);

static taylor_handler handler;

void gx_set_callback(taylor_handler h)
{
    handler = h;
}

/* The plug-in's ?TaylorLevel2Draped@@YAJPAXPAJ11JPAN2@Z; -1 when no handler is registered. */
int TaylorLevel2Draped(void *geo, int *log_wa, int *target_pg, int *grid_pg, int terms, double *dx, double *dy)
{
    return handler ? handler(geo, log_wa, target_pg, grid_pg, terms, dx, dy) : -1;
}
