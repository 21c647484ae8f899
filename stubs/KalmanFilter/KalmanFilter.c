/*
 * Stand-in for the native KalmanFilter.dll of the device (no source for it): the three exports that
 * geoSync3's KalmanDriver/KalmanFilter.cs binds, built as libKalmanFilter.so, which Mono loads for
 * [DllImport("KalmanFilter.dll")] from the assembly's folder.
 *
 * A small constant-velocity Kalman filter of the GPS positions: per axis the state is (position, velocity),
 * predicted over dT seconds with white-noise acceleration and corrected with each fix. The noise constants
 * are in metre-like units (the program scales degrees by 10000 before the call):
 *   fix noise 3 units (standard deviation), acceleration noise 0.5 units^2/s^3 divided by (1 + smoothness).
 * The first fix after activation or reset starts the filter and comes back unchanged.
 */

#define MEASUREMENT_VAR  9.0     /* (3 units)^2 */
#define ACCEL_NOISE      0.5     /* units^2 / s^3 */
#define START_SPEED_VAR  100.0   /* (10 units/s)^2: speed unknown at the first fix */

typedef struct
{
    double pos, vel;             /* state */
    double p00, p01, p11;        /* covariance (symmetric) */
} Axis;

static Axis axis_x, axis_y;
static int started;

static void axis_start(Axis *a, double z)
{
    a->pos = z;
    a->vel = 0.0;
    a->p00 = MEASUREMENT_VAR;
    a->p01 = 0.0;
    a->p11 = START_SPEED_VAR;
}

static double axis_step(Axis *a, double z, double dt, double q)
{
    double s, k0, k1, y, p00, p01, p11;

    if (dt > 0.0)
    {
        /* predict: x = F x, P = F P F' + Q */
        a->pos += a->vel * dt;
        p00 = a->p00 + 2.0 * dt * a->p01 + dt * dt * a->p11 + q * dt * dt * dt / 3.0;
        p01 = a->p01 + dt * a->p11 + q * dt * dt / 2.0;
        p11 = a->p11 + q * dt;
        a->p00 = p00;
        a->p01 = p01;
        a->p11 = p11;
    }

    /* correct with the fix */
    s = a->p00 + MEASUREMENT_VAR;
    k0 = a->p00 / s;
    k1 = a->p01 / s;
    y = z - a->pos;
    a->pos += k0 * y;
    a->vel += k1 * y;
    p00 = (1.0 - k0) * a->p00;
    p01 = (1.0 - k0) * a->p01;
    p11 = a->p11 - k1 * a->p01;
    a->p00 = p00;
    a->p01 = p01;
    a->p11 = p11;
    return a->pos;
}

/* BOOL ActivateKalmanFilter(void): prepares the filter; the next fix starts it. */
int ActivateKalmanFilter(void)
{
    started = 0;
    return 1;
}

/* void ResetKalmanFilter(void): forgets the track; the next fix starts the filter again. */
void ResetKalmanFilter(void)
{
    started = 0;
}

/*
 * int GetKalmanFilter(inX, inY, dT, smoothness, &outX, &outY): filters one fix taken dT seconds after the
 * previous one. Returns 1 for a filtered position, 0 when this fix started the filter (output = input).
 */
int GetKalmanFilter(double inX, double inY, double dT, int smoothness, double *outX, double *outY)
{
    double q = ACCEL_NOISE / (1.0 + (smoothness > 0 ? smoothness : 0));

    if (!started)
    {
        axis_start(&axis_x, inX);
        axis_start(&axis_y, inY);
        started = 1;
        *outX = inX;
        *outY = inY;
        return 0;
    }
    *outX = axis_step(&axis_x, inX, dT, q);
    *outY = axis_step(&axis_y, inY, dT, q);
    return 1;
}
