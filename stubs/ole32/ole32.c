/* Stand-in for COM activation (ole32.dll), which Mono has no part of off Windows.
   CoCreateInstance asks the managed stand-in component, registered through RegisterClassFactory,
   for the class. WrapConnectionPoint gives a managed connection point a native IConnectionPoint
   that forwards every call to it, so that it reaches callers as a real COM object. */
#include <stdlib.h>
#include <string.h>

typedef struct { unsigned int data1; unsigned short data2, data3; unsigned char data4[8]; } GUID;
typedef struct Interface { const struct ConnectionPointVtbl *vtbl; } Interface;
struct ConnectionPointVtbl {
    int (*QueryInterface)(Interface *self, const GUID *iid, void **object);
    unsigned int (*AddRef)(Interface *self);
    unsigned int (*Release)(Interface *self);
    int (*GetConnectionInterface)(Interface *self, GUID *iid);
    int (*GetConnectionPointContainer)(Interface *self, void **container);
    int (*Advise)(Interface *self, void *sink, unsigned int *cookie);
    int (*Unadvise)(Interface *self, unsigned int cookie);
    int (*EnumConnections)(Interface *self, void **connections);
};
typedef struct { Interface base; unsigned int references; Interface *inner; } Forwarder;

typedef int (*ClassFactory)(const GUID *clsid, void **unknown);
static ClassFactory factory;

void RegisterClassFactory(ClassFactory create)
{
    factory = create;
}

int CoCreateInstance(const GUID *clsid, void *outer, unsigned int context, const GUID *iid, void **unknown)
{
    if (factory == NULL)
        return 0x80040154; /* REGDB_E_CLASSNOTREG */
    return factory(clsid, unknown);
}

static const GUID IID_IUnknown = { 0x00000000, 0x0000, 0x0000, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IConnectionPoint = { 0xB196B286, 0xBAB4, 0x101A, { 0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07 } };
#define INNER(self) (((Forwarder *)(self))->inner)

static unsigned int AddRef(Interface *self)
{
    return ++((Forwarder *)self)->references;
}

static unsigned int Release(Interface *self)
{
    Forwarder *forwarder = (Forwarder *)self;
    unsigned int references = --forwarder->references;
    if (references == 0) {
        forwarder->inner->vtbl->Release(forwarder->inner);
        free(forwarder);
    }
    return references;
}

static int QueryInterface(Interface *self, const GUID *iid, void **object)
{
    if (memcmp(iid, &IID_IUnknown, sizeof(GUID)) != 0 && memcmp(iid, &IID_IConnectionPoint, sizeof(GUID)) != 0) {
        *object = NULL;
        return 0x80004002; /* E_NOINTERFACE */
    }
    *object = self;
    AddRef(self);
    return 0;
}

static int GetConnectionInterface(Interface *self, GUID *iid) { return INNER(self)->vtbl->GetConnectionInterface(INNER(self), iid); }
static int GetConnectionPointContainer(Interface *self, void **container) { return INNER(self)->vtbl->GetConnectionPointContainer(INNER(self), container); }
static int Advise(Interface *self, void *sink, unsigned int *cookie) { return INNER(self)->vtbl->Advise(INNER(self), sink, cookie); }
static int Unadvise(Interface *self, unsigned int cookie) { return INNER(self)->vtbl->Unadvise(INNER(self), cookie); }
static int EnumConnections(Interface *self, void **connections) { return INNER(self)->vtbl->EnumConnections(INNER(self), connections); }

static const struct ConnectionPointVtbl forwarderVtbl = {
    QueryInterface, AddRef, Release, GetConnectionInterface, GetConnectionPointContainer, Advise, Unadvise, EnumConnections
};

/* Takes over the caller's reference to inner; the forwarder starts with one reference. */
Interface *WrapConnectionPoint(Interface *inner)
{
    Forwarder *forwarder = malloc(sizeof(Forwarder));
    forwarder->base.vtbl = &forwarderVtbl;
    forwarder->references = 1;
    forwarder->inner = inner;
    return &forwarder->base;
}
