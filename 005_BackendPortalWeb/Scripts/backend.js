// Script compartido por todas las páginas del back office (sin frameworks).
// pagina(claves): claves de alertas de la página; grilla(id, cfg): tabla llenada desde una acción LlenarJSONGrilla...;
// abrirModal(url, datos): carga un parcial en <dialog id="dialog">; <form data-url="..."> se envía con fetch/FormData
// (archivos incluidos); <span data-combo="/Ctl/LlenarX" data-identif="campo" data-valor="1,2" [data-multiple]>
// se llena con el parcial del combo; accion(url, datos): botones eliminar/habilitar; excel(url, formId): exportación.
var claves = ['Home', 'Modal', 'Combo', 'Login'];
var grillas = {};

function pagina(keys) { claves = keys.concat(claves); }

function datosForm(datos) {
    if (datos instanceof FormData) return datos;
    var fd = new FormData();
    for (var k in (datos || {})) [].concat(datos[k]).forEach(function (v) { fd.append(k, v == null ? '' : v); });
    return fd;
}

// datos === 'GET' pide la url con GET (acciones [HttpGet]); si no, POST con FormData.
async function enviar(url, datos) {
    var r = await fetch(url, datos === 'GET' ? { credentials: 'same-origin' } : { method: 'POST', body: datosForm(datos), credentials: 'same-origin' });
    // Sin sesión: se va al Login y no sigue (así su aviso no lo consume esta página).
    if (r.redirected && /\/Home\/Login/i.test(r.url)) { location = '/Home/Login'; return new Promise(function () { }); }
    return r;
}

async function json(url, datos) {
    var t = await (await enviar(url, datos)).text();
    try { return JSON.parse(t); } catch (e) { return { success: false }; }
}

// Cada acción limpia las alertas; CargarAlertas consume las pendientes, así que una respuesta vacía no borra las ya mostradas.
// Con el diálogo abierto se muestran dentro de él.
function cajaAlertas() {
    var d = document.getElementById('dialog');
    return d && d.open ? document.getElementById('alertsModal') : document.getElementById('alerts');
}

function limpiarAlertas() { cajaAlertas().innerHTML = ''; }

async function cargarAlertas() {
    var html = await (await enviar('/Home/CargarAlertas', { keyName: claves })).text();
    if (html.trim()) cajaAlertas().innerHTML = html;
}

function texto(v) {
    if (v == null) return '';
    var m = /^\/Date\((-?\d+)\)\/$/.exec(v);
    if (m) return new Date(+m[1]).toISOString().substring(0, 10);
    return String(v).replace(/[&<>"]/g, function (c) { return { '&': '&amp;', '<': '&lt;', '>': '&gt;', '"': '&quot;' }[c]; });
}

function filasDe(j) {
    if (Array.isArray(j)) return j;
    for (var k in j) if (Array.isArray(j[k])) return j[k];
    return [];
}

async function grilla(id, cfg) {
    if (cfg) grillas[id] = cfg;
    cfg = grillas[id];
    var form = cfg.form ? new FormData(document.getElementById(cfg.form)) : cfg.datos;
    pintar(id, filasDe(await json(cfg.url, form)), cfg.columnas, cfg.acciones);
    cargarAlertas();
}

function pintar(id, filas, cols, acciones) {
    cols = cols || (filas.length ? Object.keys(filas[0]).filter(function (k) { return typeof filas[0][k] !== 'object' || filas[0][k] === null; }) : []);
    var h = '<tr>' + cols.map(function (c) { return '<th>' + c + '</th>'; }).join('') + (acciones ? '<th></th>' : '') + '</tr>';
    filas.forEach(function (f) {
        h += '<tr>' + cols.map(function (c) { return '<td>' + texto(f[c]) + '</td>'; }).join('') + (acciones ? '<td>' + acciones(f) + '</td>' : '') + '</tr>';
    });
    document.getElementById(id).innerHTML = h;
}

function recargar() { for (var id in grillas) grilla(id); }

function boton(texto, js) { return '<button type="button" onclick="' + js.replace(/"/g, '&quot;') + '">' + texto + '</button>'; }

async function accion(url, datos, pregunta) {
    if (pregunta && !confirm(pregunta)) return;
    limpiarAlertas();
    var j = await json(url, datos);
    recargar();
    cargarAlertas();
    return j;
}

function activar(el) {
    el.querySelectorAll('[data-combo]').forEach(cargarCombo);
    el.querySelectorAll('script').forEach(function (s) { var n = document.createElement('script'); n.text = s.text; s.replaceWith(n); });
}

async function abrirModal(url, datos) {
    var d = document.getElementById('dialog');
    limpiarAlertas();
    d.innerHTML = '<div id="alertsModal"></div>' + await (await enviar(url, datos)).text();
    activar(d);
    if (!d.open) d.showModal();
    cargarAlertas();
}

function cerrarModal() { document.getElementById('dialog').close(); }

async function cargarCombo(ph) {
    ph.innerHTML = await (await enviar(ph.dataset.combo, { identif: ph.dataset.identif })).text();
    var sel = ph.querySelector('select');
    if (!sel) return;
    var valores = (ph.dataset.valor || '').split(',');
    if (ph.hasAttribute('data-multiple')) {
        var oculto = document.createElement('input');
        oculto.type = 'hidden'; oculto.name = sel.name; oculto.value = ph.dataset.valor || '';
        sel.removeAttribute('name'); sel.multiple = true;
        sel.onchange = function () { oculto.value = [].filter.call(sel.options, function (o) { return o.selected && o.value; }).map(function (o) { return o.value; }).join(','); };
        ph.appendChild(oculto);
    }
    [].forEach.call(sel.options, function (o) { if (o.value && valores.indexOf(o.value) >= 0) o.selected = true; });
}

async function excel(url, formId) {
    var j = await json(url, formId ? new FormData(document.getElementById(formId)) : undefined);
    if (j.success) location = '/' + url.split('/')[1] + '/ExportarExcelCompleto?token=' + j.token;
    cargarAlertas();
}

document.addEventListener('submit', async function (e) {
    var f = e.target;
    if (!f.dataset.url) return;
    e.preventDefault();
    limpiarAlertas();
    var j = await json(f.dataset.url, new FormData(f));
    if (f.dataset.ok) window[f.dataset.ok](j, f);
    else if (j.success && f.closest('dialog')) { cerrarModal(); recargar(); }
    cargarAlertas();
});

document.addEventListener('DOMContentLoaded', function () { document.querySelectorAll('[data-combo]').forEach(cargarCombo); });
