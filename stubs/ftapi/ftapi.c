/* Stand-in for FtApi.dll, the native SDK of the Fastrak 3D digitizer, and for the device behind it.
 * Plain C names; ObraTix.Polhemus.Fastrak.dll.config maps the library's mangled entry points to them.
 * Structs are passed by pointer, as the mangled names of the entry points say.
 *
 * The device keeps its settings as they are set; opening a connection starts it with the defaults.
 * Its measurements come from the text file named by FASTRAK_SAMPLES, read when a connection opens:
 * one sample a line, "station x y z az el roll button" (positions in cm, angles in degrees, button 1
 * when the stylus button is pressed; blank lines and lines starting with # are skipped).
 * Each read takes the next sample of every active station in file order; at the end of the file the
 * reads fail or return nothing (open the connection again to replay it).
 * Positions are reported in the aligned frame of the station and in the units set (English: inches).
 * ASCII records: two-digit station, BIT error character, 7-character fields ("*******" when a value
 * does not fit), CRLF; continuous and stylus records hold the stylus button flag before the CRLF. */
#include <locale.h>
#include <math.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { float az, el, roll; } EULER;
typedef struct { float x, y, z; } VEC;
typedef struct { short BITErr[4]; char SysErr[200]; int bErrOccurred; short numSta; unsigned char bmActSta; float v[4][6]; } DATA_PNO;
typedef struct { short BITErr[4]; char SysErr[200]; int bErrOccurred; short numSta; unsigned char bmActSta; float m[4][3][3]; } DATA_MAT;
typedef struct { unsigned char bmStation; VEC origin, xDir, yDir; } ALIGNMENT;
typedef struct { unsigned char bmStations; short outputFlags; char formatString[200]; int bBinary, bMetric; } OUTPUTDESC;

enum { METRIC = 1, ENGLISH = 2, ASCII = 3, BINARY = 4, CONTINUOUS = 1, STYLUS = 2 };
struct sample { int sta; float v[6]; int button; };

static struct sample *smp;
static int nsmp, cur, conn, units, format, mode;
static unsigned char active;
static EULER bore[4], srcrot;
static ALIGNMENT align[4];
static OUTPUTDESC od;
static char err[200], pend[4 * 48 + 1];
static unsigned contsize, plen, poff;

static int fail(const char *fmt, ...)
{
	va_list a;
	va_start(a, fmt);
	vsnprintf(err, sizeof err, fmt, a);
	va_end(a);
	return 0;
}

#define NEED_CONN if (!conn) return fail("not connected")

static int sensors(void)
{
	int i, have = 0;
	for (i = 0; i < nsmp; i++)
		have |= 1 << (smp[i].sta - 1);
	return have;
}

static void defaults(void)
{
	int i;
	units = ENGLISH;
	format = ASCII;
	memset(bore, 0, sizeof bore);
	memset(&srcrot, 0, sizeof srcrot);
	memset(align, 0, sizeof align);
	for (i = 0; i < 4; i++)
		align[i].xDir.x = align[i].yDir.y = 1;
	memset(&od, 0, sizeof od);
	od.bmStations = 15;
	od.outputFlags = 0xE; /* CRLF, XYZ, AER */
	active = sensors();
}

void FT_CloseConnection(void)
{
	conn = mode = nsmp = cur = 0;
	free(smp);
	smp = NULL;
}

static int open_device(int type)
{
	const char *name = getenv("FASTRAK_SAMPLES");
	char line[256];
	int n = 0;
	struct sample s;
	FILE *f;
	FT_CloseConnection();
	setlocale(LC_NUMERIC, "C"); /* samples and records use '.' decimals */
	if (!name || !(f = fopen(name, "r")))
		return fail("no device: FASTRAK_SAMPLES names no readable samples file");
	while (fgets(line, sizeof line, f)) {
		n++;
		if (line[0] == '#' || !line[strspn(line, " \t\r\n")])
			continue;
		if (sscanf(line, "%d %f %f %f %f %f %f %d", &s.sta, &s.v[0], &s.v[1], &s.v[2], &s.v[3], &s.v[4], &s.v[5], &s.button) != 8 || s.sta < 1 || s.sta > 4) {
			fclose(f);
			FT_CloseConnection();
			return fail("bad sample at line %d of %s", n, name);
		}
		smp = realloc(smp, (nsmp + 1) * sizeof *smp);
		smp[nsmp++] = s;
	}
	fclose(f);
	if (!nsmp)
		return fail("no samples in %s", name);
	conn = type;
	defaults();
	return 1;
}

int FT_OpenUSBConnection(void) { return open_device(2); }

int FT_OpenSerialConnection(short port, int baud)
{
	if (port < 1 || port > 16 || baud <= 0)
		return fail("cannot open serial port %d at %d baud", port, baud);
	return open_device(1);
}

int FT_IsConnected(void) { return conn; }

void FT_GetLastError(char *buf) { strcpy(buf, err); }

/* the next sample of every active station: got[i] for station i + 1 */
static int frame(struct sample *got[4])
{
	int need = active;
	memset(got, 0, 4 * sizeof *got);
	while (need && cur < nsmp) {
		struct sample *s = &smp[cur++];
		if (need & 1 << (s->sta - 1)) {
			got[s->sta - 1] = s;
			need &= ~(1 << (s->sta - 1));
		}
	}
	return need ? fail("no more samples in FASTRAK_SAMPLES") : 1;
}

static void unit(const VEC *a, float u[3])
{
	float n = sqrtf(a->x * a->x + a->y * a->y + a->z * a->z);
	u[0] = a->x / n, u[1] = a->y / n, u[2] = a->z / n;
}

/* x y z az el roll as reported: position in the station's aligned frame and in the units set */
static void measure(const struct sample *s, float v[6])
{
	const ALIGNMENT *a = &align[s->sta - 1];
	float k = units == ENGLISH ? 1 / 2.54f : 1, d[3], x[3], y[3], z[3];
	int i;
	d[0] = s->v[0] * k - a->origin.x, d[1] = s->v[1] * k - a->origin.y, d[2] = s->v[2] * k - a->origin.z;
	unit(&a->xDir, x);
	unit(&a->yDir, y);
	z[0] = x[1] * y[2] - x[2] * y[1], z[1] = x[2] * y[0] - x[0] * y[2], z[2] = x[0] * y[1] - x[1] * y[0];
	v[0] = d[0] * x[0] + d[1] * x[1] + d[2] * x[2];
	v[1] = d[0] * y[0] + d[1] * y[1] + d[2] * y[2];
	v[2] = d[0] * z[0] + d[1] * z[1] + d[2] * z[2];
	for (i = 3; i < 6; i++)
		v[i] = s->v[i];
}

/* record of fields from..to-1 of a sample, with the stylus button flag when flag */
static int record(char *p, const struct sample *s, int from, int to, int flag)
{
	char *q = p + sprintf(p, "%02d ", s->sta), t[32];
	float v[6];
	measure(s, v);
	for (; from < to; from++, q += 7)
		memcpy(q, snprintf(t, sizeof t, "%7.2f", v[from]) == 7 ? t : "*******", 7);
	if (flag)
		*q++ = s->button ? '1' : '0';
	return q + sprintf(q, "\r\n") - p;
}

static void asc(char *data, int len, int from, int to)
{
	struct sample *got[4];
	char t[sizeof pend];
	int i, n = 0;
	data[0] = 0;
	if (!conn || format != ASCII) {
		fail(conn ? "ASCII output format needed" : "not connected");
		return;
	}
	if (!frame(got))
		return;
	for (i = 0; i < 4; i++)
		if (got[i])
			n += record(t + n, got[i], from, to, 0);
	n = n < len ? n : len;
	memcpy(data, t, n);
	data[n] = 0;
}

void FT_GetPnoAsc(char *data, int len) { asc(data, len, 0, 6); }
void FT_GetPosAsc(char *data, int len) { asc(data, len, 0, 3); }
void FT_GetOriAsc(char *data, int len) { asc(data, len, 3, 6); }

static int pno(DATA_PNO *d, int from, int to)
{
	struct sample *got[4];
	float v[6];
	int i;
	memset(d, 0, sizeof *d);
	NEED_CONN;
	if (!frame(got))
		return 0;
	for (i = 0; i < 4; i++)
		if (got[i]) {
			measure(got[i], v);
			memcpy(d->v[d->numSta] + from, v + from, (to - from) * sizeof *v);
			d->numSta++;
			d->bmActSta |= 1 << i;
		}
	return 1;
}

int FT_GetPos(DATA_PNO *d) { return pno(d, 0, 3); }
int FT_GetOri(DATA_PNO *d) { return pno(d, 3, 6); }
int FT_GetPno(DATA_PNO *d) { return pno(d, 0, 6); }

/* rows: the sensor's x, y and z axes (direction cosines) in the source frame */
static void axes(const float *e, float a[3][3])
{
	double r = M_PI / 180, ca = cos(e[0] * r), sa = sin(e[0] * r), ce = cos(e[1] * r), se = sin(e[1] * r), cr = cos(e[2] * r), sr = sin(e[2] * r);
	a[0][0] = ca * ce, a[0][1] = sa * ce, a[0][2] = -se;
	a[1][0] = ca * se * sr - sa * cr, a[1][1] = sa * se * sr + ca * cr, a[1][2] = ce * sr;
	a[2][0] = ca * se * cr + sa * sr, a[2][1] = sa * se * cr - ca * sr, a[2][2] = ce * cr;
}

/* direction cosines, or the dipole field of each source coil (rows x, y, z) at the sensor:
   normalized in the source frame (3 r r' - I), raw in the sensor's frame and divided by distance^3 */
static int mat(DATA_MAT *d, int kind)
{
	struct sample *got[4];
	float v[6], a[3][3], b[3], r;
	int i, c, j;
	memset(d, 0, sizeof *d);
	NEED_CONN;
	if (!frame(got))
		return 0;
	for (i = 0; i < 4; i++)
		if (got[i]) {
			float (*m)[3] = d->m[d->numSta++];
			d->bmActSta |= 1 << i;
			measure(got[i], v);
			axes(v + 3, a);
			if (kind == 0) {
				memcpy(m, a, sizeof a);
				continue;
			}
			if (!(r = sqrtf(v[0] * v[0] + v[1] * v[1] + v[2] * v[2])))
				return fail("station %d is at the source", i + 1);
			for (c = 0; c < 3; c++) {
				for (j = 0; j < 3; j++)
					b[j] = 3 * v[j] / r * v[c] / r - (j == c);
				for (j = 0; j < 3; j++)
					m[c][j] = kind == 2 ? b[j] : (b[0] * a[j][0] + b[1] * a[j][1] + b[2] * a[j][2]) / (r * r * r);
			}
		}
	return 1;
}

int FT_GetDirCos(DATA_MAT *d) { return mat(d, 0); }
int FT_GetRawBField(DATA_MAT *d) { return mat(d, 1); }
int FT_GetNormBField(DATA_MAT *d) { return mat(d, 2); }

void FT_GetStatus(char *s, int len)
{
	if (!conn) {
		fail("not connected");
		s[0] = 0;
		return;
	}
	snprintf(s, len, "%s connection, %s units, %s format, stations 0x%X, sample %d of %d\r\n",
		conn == 1 ? "RS232" : "USB", units == METRIC ? "metric" : "English", format == ASCII ? "ASCII" : "binary", active, cur, nsmp);
}

void FT_SetOutputFormat(const OUTPUTDESC *n, OUTPUTDESC *old)
{
	if (old) {
		*old = od;
		old->bBinary = format == BINARY;
		old->bMetric = units == METRIC;
	}
	if (!conn || !(n->bmStations & 15)) {
		fail(conn ? "no stations in the output format" : "not connected");
		return;
	}
	od = *n;
	units = n->bMetric ? METRIC : ENGLISH;
	format = n->bBinary ? BINARY : ASCII;
}

/* O<station>: output flags of the station; e<station>,<0|1>: stylus button function (accepted;
   the samples give the button) */
int FT_GenFTCommand(const char *cmd, void *resp, int len)
{
	char r[32];
	int sta, fn, n = 0;
	if (!conn)
		return fail("not connected") - 1;
	if (sscanf(cmd, "O%d", &sta) == 1 && sta >= 1 && sta <= 4)
		n = snprintf(r, sizeof r, "%02dO 0x%04X\r\n", sta, od.bmStations & 1 << (sta - 1) ? od.outputFlags : 0);
	else if (sscanf(cmd, "e%d,%d", &sta, &fn) != 2 || sta < 1 || sta > 4 || fn < 0 || fn > 1)
		return fail("unknown command %.*s", (int)strcspn(cmd, "\r"), cmd) - 1;
	n = n < len ? n : len;
	if (n > 0)
		memcpy(resp, r, n);
	return n;
}

int FT_SetBoresight(int enable, unsigned char sta, const EULER *e)
{
	int i;
	NEED_CONN;
	if (!sta || sta > 15)
		return fail("invalid stations 0x%X", sta);
	for (i = 0; i < 4; i++)
		if (sta & 1 << i)
			bore[i] = enable && e ? *e : (EULER){ 0, 0, 0 };
	return 1;
}

int FT_GetBoresightRefAngles(EULER *e, short sta)
{
	NEED_CONN;
	if (sta < 1 || sta > 4)
		return fail("invalid station %d", sta);
	*e = bore[sta - 1];
	return 1;
}

int FT_SetAlignment(const ALIGNMENT *a)
{
	int i;
	NEED_CONN;
	if (!a->bmStation || a->bmStation > 15)
		return fail("invalid stations 0x%X", a->bmStation);
	for (i = 0; i < 4; i++)
		if (a->bmStation & 1 << i)
			align[i] = *a;
	return 1;
}

int FT_SetSourceRotation(const EULER *e)
{
	NEED_CONN;
	srcrot = *e;
	return 1;
}

int FT_GetSourceRotation(EULER *e)
{
	NEED_CONN;
	*e = srcrot;
	return 1;
}

int FT_SetUnits(int u)
{
	NEED_CONN;
	if (u != METRIC && u != ENGLISH)
		return fail("invalid units %d", u);
	units = u;
	return 1;
}

int FT_SetFormat(int f)
{
	NEED_CONN;
	if (f != ASCII && f != BINARY)
		return fail("invalid format %d", f);
	format = f;
	return 1;
}

int FT_ResetToDefaults(void)
{
	NEED_CONN;
	defaults();
	return 1;
}

unsigned char FT_GetActiveSta(void)
{
	NEED_CONN;
	return active;
}

int FT_SetActiveSta(unsigned char sta)
{
	NEED_CONN;
	if (!sta || sta & ~sensors())
		return fail("stations 0x%X have no sensor (sensors 0x%X)", sta, sensors());
	active = sta;
	return 1;
}

void FT_StartContinuous(int bytesToRead)
{
	if (!conn) {
		fail("not connected");
		return;
	}
	mode = CONTINUOUS;
	contsize = bytesToRead;
	plen = poff = 0;
}

void FT_StopContinuous(void) { if (mode == CONTINUOUS) mode = 0; }

/* up to bytesToRead bytes of the record stream; a read may end in the middle of a record */
unsigned FT_ReadContinuous(void *buf)
{
	struct sample *got[4];
	unsigned n = 0, k;
	int i;
	if (mode != CONTINUOUS || format != ASCII)
		return fail(mode != CONTINUOUS ? "continuous mode not started" : "binary output is not produced by this stand-in");
	while (n < contsize) {
		if (poff == plen) {
			if (!frame(got))
				break;
			for (plen = poff = i = 0; i < 4; i++)
				if (got[i])
					plen += record(pend + plen, got[i], 0, 6, 1);
		}
		k = plen - poff < contsize - n ? plen - poff : contsize - n;
		memcpy((char *)buf + n, pend + poff, k);
		n += k;
		poff += k;
	}
	return n;
}

void FT_StartStylusPolling(void)
{
	if (conn)
		mode = STYLUS;
	else
		fail("not connected");
}

void FT_StopStylusPolling(void) { if (mode == STYLUS) mode = 0; }

/* the records of the next samples whose stylus button is pressed, or nothing */
unsigned FT_WaitForStylusActivity(void *buf, unsigned size)
{
	struct sample *got[4];
	char t[sizeof pend];
	unsigned n = 0;
	int i;
	if (mode != STYLUS)
		return fail("stylus polling not started");
	if (!frame(got))
		return 0;
	for (i = 0; i < 4; i++)
		if (got[i] && got[i]->button)
			n += record(t + n, got[i], 0, 6, 1);
	n = n < size ? n : size;
	memcpy(buf, t, n);
	return n;
}
